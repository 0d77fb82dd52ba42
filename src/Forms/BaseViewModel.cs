/*
 * Base class for view models that raises property-change notifications for data binding. It
 * resolves the shared dialog and credentials services from Xamarin's DependencyService.
 * SetProperty lets subclasses update a backing field and notify bindings only when the value
 * really changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using App.Services;
using Xamarin.Forms;

namespace App.Forms
{
    using System;
    using System.Runtime.CompilerServices;
    
    public class BaseViewModel : INotifyPropertyChanged
    {
        protected readonly DialogService DialogService;
        protected readonly Module.Base.UI.Services.CredentialsService Credentials;

        bool _isRefreshing;
        public INavigation Navigation { get; set; }
      
        public BaseViewModel()
        {
            // Resolved on every construction, so these services must be registered with
            // DependencyService before any view model is created.
            Credentials = DependencyService.Get<Module.Base.UI.Services.CredentialsService>();
            DialogService = DependencyService.Get<DialogService>();
        }
      
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                // Raises the event on every assignment, even when the value is the same.
                _isRefreshing = value;
                OnPropertyChanged(nameof(IsRefreshing));
            }
        }

        private string title = string.Empty;
        public string Title
        {
            get => title;
            set
            {
                SetProperty(ref title, value);
            }
        }

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "", Action onChanged = null)
        {
            // Returns false and raises no event when the new value equals the current one, using
            // the type's default equality.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            // Runs before listeners are notified, so onChanged sees the new value but bindings are
            // not yet refreshed.
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // A local copy of the delegate keeps the null check and the invoke on the same set of
            // handlers.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        
        #endregion
    }
}
