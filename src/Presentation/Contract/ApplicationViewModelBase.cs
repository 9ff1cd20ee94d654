/*
 * Base view model that ties a screen's loading state to the navigation mediator and builds its
 * single error banner from the Messages collection. The constructor subscribes to the mediator's
 * CanNavigate changes and to changes in Messages. It then re-raises ShowLoading and ErrorMessage,
 * so that bound views refresh even though neither property has a backing field. Derived classes
 * supply StepName and IsValid.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace pribeRel.Presentation.Contract
{
    public abstract class ApplicationViewModelBase : LocatorViewModel, IViewModel
    {
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();

        public PageErrorMessage ErrorMessage
        {
            get
            {
                // Picks the first message whose Type, lower-cased, is "error", so the match
                // ignores case. A new PageErrorMessage is built on every read.
                var errors = Messages?
                    .FirstOrDefault(message => message.Type.ToLower() == "error");
                
                if (errors != null)
                {
                    // A non-blank title selects the four-argument constructor. That constructor
                    // also requires a non-blank code and throws otherwise.
                    if (!String.IsNullOrWhiteSpace(errors.Title))
                    {
                        return new PageErrorMessage(errors.Description, errors.Title, errors.Code, LocatorIdPrefix);
                    }
                    else
                    {
                        return new PageErrorMessage(errors.Description, LocatorIdPrefix);
                    }
                }
                else
                {
                    return null;
                }
            }
        }

        protected INavigationMediator NavigationMediator { get; }

        protected ApplicationViewModelBase(INavigationMediator navigationMediator)
        {
            NavigationMediator = navigationMediator;
            NavigationMediator.CanNavigate.PropertyChanged += OnCanNavigateChanged;
            // Any add, remove or replace in Messages re-notifies ErrorMessage, because that
            // property is computed on each read.
            Messages.CollectionChanged += (sender, args) => RaisePropertyChanged(nameof(ErrorMessage));
            ScreenName = string.Empty;
        }

        private void OnCanNavigateChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(ShowLoading));
        }

        /// <summary>
        /// Loading shows exactly while navigation is blocked, and OnCanNavigateChanged keeps the
        /// binding current.
        /// </summary>
        public virtual bool ShowLoading => !NavigationMediator.CanNavigate.Value;

        public virtual string ScreenName { get; }

        /// <summary>
        /// Should reset this view model to initial state in movable steps.
        /// For remote steps, this will be called before corresponding 
        /// step is presented.
        /// </summary>
        public virtual void Reset() { }

        public abstract bool IsValid();
    }
}
