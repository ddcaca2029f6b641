// Stand-in for DevExpress.Mvvm v21.1 (DevExpress is not served by any registry): property-change base class,
// date ranges and attachable behaviors.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace DevExpress.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public struct DateTimeRange
    {
        public DateTime Start { get; }
        public DateTime End { get; }
    }
}

namespace DevExpress.Mvvm.UI.Interactivity
{
    /// <summary>A behavior for an element of type T (AssociatedObject): OnAttached when it is attached, OnDetaching before
    /// it is detached. Nothing in the project attaches one, so the stand-in has no attaching of its own.</summary>
    public abstract class Behavior<T> : Freezable where T : DependencyObject
    {
        public T AssociatedObject { get; protected set; }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }
}
