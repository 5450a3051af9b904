using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Torritix.Framework.Library.ViewModels
{
    /// <summary>
    /// Base of the view models: raises PropertyChanged with the name of the property that a
    /// lambda such as () => IsTouchpadOn names.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName(property)));
        }

        internal static string PropertyName<T>(Expression<Func<T>> property)
        {
            return ((MemberExpression)property.Body).Member.Name;
        }
    }
}
