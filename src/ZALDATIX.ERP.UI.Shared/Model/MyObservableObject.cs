using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace ZALDATIX.ERP.UI.Shared.Model
{
    /// <summary>
    /// Base of the view models and models: property change notification, optionally broadcast as a
    /// <see cref="PropertyChangedMessage{T}"/> through <see cref="WeakReferenceMessenger"/>.
    /// </summary>
    public abstract class MyObservableObject : ObservableObject
    {
        protected bool SetProperty<T>(ref T field, T newValue, bool broadcast, [CallerMemberName] string propertyName = null)
        {
            return SetProperty(ref field, newValue, propertyName, broadcast);
        }

        protected bool SetProperty<T>(ref T field, T newValue, string propertyName, bool broadcast)
        {
            var oldValue = field;
            if (!SetProperty(ref field, newValue, propertyName))
                return false;

            if (broadcast)
                WeakReferenceMessenger.Default.Send(new PropertyChangedMessage<T>(this, propertyName, oldValue, newValue));

            return true;
        }

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Unregisters this object from every message it listens to.
        /// </summary>
        public virtual void Cleanup()
        {
            WeakReferenceMessenger.Default.UnregisterAll(this);
        }
    }
}
