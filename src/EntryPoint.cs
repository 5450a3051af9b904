/*
 * Program entry on an STA thread that hands the arguments to SingleInstanceManager, which allows
 * one running instance.
 */
using System;
using System.Windows;
using Microsoft.VisualBasic.ApplicationServices;


namespace DalsaTor
{
    public class EntryPoint
    {
        [STAThread]
        public static void Main(string[] args)
        {
            SingleInstanceManager manager = new SingleInstanceManager();
            manager.Run(args);
        }
    }
}
