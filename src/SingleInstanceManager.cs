/*
 * Keeps a single running copy through the Visual Basic application framework. The first launch
 * creates and runs the WPF App, and later launches are redirected to the running copy, whose
 * window is brought to the front.
 */
using System;
using Microsoft.VisualBasic.ApplicationServices;
using System.Collections.ObjectModel;

namespace DalsaTor
{
    public class SingleInstanceManager : WindowsFormsApplicationBase
    {
        public SingleInstanceManager()
        {
            IsSingleInstance = true;
        }
        private App _application;
        private ReadOnlyCollection<string> _commandLine;

        protected override bool OnStartup(StartupEventArgs eventArgs)
        {
            _application = new App();
            _commandLine = eventArgs.CommandLine;
            _application.Run();
            // Run blocks until the WPF app exits, and returning false then keeps the framework
            // from starting its own message loop.
            return false;
        }

        protected override void OnStartupNextInstance(StartupNextInstanceEventArgs eventArgs)
        {
            try
            {
                base.OnStartupNextInstance(eventArgs);
                _commandLine = eventArgs.CommandLine;
                _application.Activate();
            }
            catch (NullReferenceException)
            {
                //Do nothing, we are probably exiting w/ the tray icon.
            }
        }
    }
}
