/*
 * Base for modal dialogs tied to a view model. The constructor creates a non-cancelable Dialog
 * through InitView and then calls the subclass's Bind. Both run before the subclass constructor
 * body. Show displays the dialog and then narrows it to a fraction of the activity's visible
 * width. Dismiss closes it, detaches every collected binding and registered click handler, and
 * drops the activity reference.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Android.Runtime;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Presentation.Contract;

namespace pribeRel.Droid.Views.CustomDialog
{
    public abstract class CustomDialog<V> where V : IViewModel
    {
        private const double DialogWidthFactor = .8;
        protected IList<Binding> Bindings = new List<Binding>();
        protected Dialog Dialog { get; private set; }
        protected Activity CurrentActivity { get; private set; }
        protected V ViewModel { get; }

        private readonly int _layoutStyle;
        private readonly Dictionary<Button, EventHandler> _clickEventHandlers = new Dictionary<Button, EventHandler>();

        protected abstract void Bind();

        /// <summary>
        /// Passes 0 as the style, which InitView treats as a request for CustomDialogTheme.
        /// </summary>
        protected CustomDialog(Activity activity, V viewModel) : this(activity, viewModel, default(int))
        {
        }

        protected CustomDialog(Activity activity, V viewModel, int style)
        {
            _layoutStyle = style;
            CurrentActivity = activity;
            ViewModel = viewModel;

            // These virtual calls run inside the base constructor, so fields a subclass assigns in
            // its own constructor are still unset when InitView and Bind execute.
            InitView();
            Bind();
        }

        public virtual void Show()
        {
            Dialog.Show();

            // The layout is set after Show. For example, a 1080-pixel visible frame gives 1080 ×
            // 0.8 = 864 pixels of width, with the height kept as it is.
            Rect displayRectangle = new Rect();
            var window = CurrentActivity.Window;
            window.DecorView.GetWindowVisibleDisplayFrame(displayRectangle);
            
            Dialog.Window.SetLayout((int)(displayRectangle.Width () * DialogWidthFactor), Dialog.Window.Attributes.Height);
        }

        protected virtual void InitView()
        {

            Dialog = new Dialog(CurrentActivity, _layoutStyle == default(int) ? Resource.Style.CustomDialogTheme : _layoutStyle);
            Dialog.SetCancelable(false);
            Dialog.SetTitle(ViewModel.ScreenName);
        }

        protected virtual void Dismiss()
        {
            Dialog.Dismiss();
            UnBind();
            // After this the dialog cannot be shown again, because Show reads CurrentActivity.
            CurrentActivity = null;
        }

        protected virtual void UnBind()
        {
            DeRegisterButtonClickHandlers();

            foreach (var binding in Bindings)
            {
                binding.Detach();
            }
        }

        protected void RegisterButtonClickHandler(Button button, EventHandler handler)
        {
            // Dictionary.Add throws if the same button is registered twice. Handlers are tracked
            // here so UnBind can remove them.
            _clickEventHandlers.Add(button, handler);
            button.Click += handler;

        }

        protected void DeRegisterButtonClickHandlers()
        {
            foreach (var entry in _clickEventHandlers)
            {
                entry.Key.Click -= entry.Value;
            }
        }
    }
}
