/*
 * Base for step screens that show a single alert from their view model. The presenter is created
 * once the view model loads, the current alert is shown when bindings attach, and later changes to
 * the Alert property are presented again.
 */
using Android.OS;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps;
namespace pribeRel.Droid.Steps
{
    public abstract class NotificationStepActivity<V> : StepActivity<V> where V : pribeRel.Presentation.Contract.Steps.NotificationStepViewModel
    {
        protected SingleAlertPresenter Presenter { get; private set; }

        protected override void OnViewModelLoaded()
        {
            // The layout must already contain a presenterContent view when this runs, or
            // FindViewById returns null.
            Presenter = new SingleAlertPresenter(this, FindViewById<Android.Views.ViewGroup>(Resource.Id.presenterContent));
        }
		
		protected override void AttachBindings()
		{
			base.AttachBindings();
			
            ViewModel.PropertyChanged += OnViewModelPropertyChanged;

            Presenter?.PresentAsync(ViewModel.Alert);
        }

        protected override void OnBindingsDetached()
        {
			base.OnBindingsDetached();
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(NotificationStepViewModel.Alert):
                    // Property changes may arrive off the UI thread, so presenting is moved onto
                    // the main thread.
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Presenter?.PresentAsync(ViewModel.Alert);
                    });
                    break;
            }
        }
    }
}
