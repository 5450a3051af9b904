using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Torritix.Framework.Library.ViewModels
{
    /// <summary>
    /// Calls the handler registered for a property whenever the view model raises PropertyChanged
    /// for that property, and for no other.
    /// </summary>
    public class PropertyChangedHandler
    {
        private readonly Dictionary<string, Action<object>> _handlers = new Dictionary<string, Action<object>>();

        public PropertyChangedHandler(INotifyPropertyChanged viewModel)
        {
            viewModel.PropertyChanged += OnPropertyChanged;
        }

        public void RegisterHandler<T>(Expression<Func<T>> property, Action<object> handler)
        {
            _handlers[ViewModel.PropertyName(property)] = handler;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_handlers.TryGetValue(e.PropertyName, out Action<object> handler))
            {
                handler(sender);
            }
        }
    }
}
