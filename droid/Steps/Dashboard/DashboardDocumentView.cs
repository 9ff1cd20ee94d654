/*
 * Shows one dashboard document as a row with a title, description, type-code badge and divider,
 * and starts the document when the row is clicked. Every constructor routes to CommonInit, which
 * inflates the row layout into this view and caches its children. Update gives linking-process
 * documents their own frame and badge style, binds each label's text and visibility, and sets the
 * click command. Each binding is stored in _bindings so that Unbind can detach all of them in one
 * call.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.Dashboard.Document;
using Binding = GalaSoft.MvvmLight.Helpers.Binding;

namespace pribeRel.Droid.Steps.Dashboard
{
    public class DashboardDocumentView : FrameLayout
    {
        private LinearLayout _dashboardDocumentLayout;

        private TextView _title;
        private TextView _description;
        private TextView _typeCode;
        private View _divider;
        /// <summary>
        /// Holds every binding created by Update until Unbind detaches and clears them.
        /// </summary>
        private readonly List<Binding> _bindings = new List<Binding>();

        public DashboardDocumentView(Context context) : base(context)
        {
            CommonInit(context);
        }

        public DashboardDocumentView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            CommonInit(context);
        }

        public DashboardDocumentView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            CommonInit(context);
        }

        public DashboardDocumentView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
            CommonInit(context);
        }

        /// <summary>
        /// Virtual, so a subclass can inflate a different layout. With attachToRoot true, the
        /// layout becomes a child of this view, and Inflate returns this view rather than the
        /// layout's own root.
        /// </summary>
        protected virtual View InflateResource(Context context)
        {
            return LayoutInflater.FromContext(context).Inflate(Resource.Layout.dashboard_document_row, this, true);
        }

        private void CommonInit(Context context)
        {          
            var mainView = InflateResource(context);

            // -1 is match_parent width and -2 is wrap_content height. With the base
            // InflateResource, mainView is this view, so the parameters apply to the view itself.
            var layout1 = new FrameLayout.LayoutParams(-1, -2);

            mainView.LayoutParameters = layout1;

            // These lookups search the newly inflated children. If an id is missing from the
            // layout, its field stays null and Update fails on it.
            _dashboardDocumentLayout = FindViewById<LinearLayout>(Resource.Id.DashboardDocumentLayout);

            _title = FindViewById<TextView>(Resource.Id.TitleTextView);
            _description = FindViewById<TextView>(Resource.Id.DescriptionTextView);
            _typeCode = FindViewById<TextView>(Resource.Id.TypeCodeTextView);
            _divider = FindViewById<View>(Resource.Id.divider);
        }

        /// <summary>
        /// Defaults to showing the divider.
        /// </summary>
        public void Update(IDocument document)
        {
            Update(document, true);
        }

        public void Update(IDocument document, bool hasDivider)
        {         
            if (document is LinkingProcessDocument)
            {
                _dashboardDocumentLayout.Background = Resources.GetDrawable(Resource.Drawable.linking_process_frame, null);
                // The SetTextAppearance(int) overload exists only from API 23; older versions need
                // the overload that takes a Context.
                if ((int)Build.VERSION.SdkInt < 23)
                {
                    _typeCode.SetTextAppearance(Context, Resource.Style.LinkingProcessTypeCode);
                }
                else
                {
                    _typeCode.SetTextAppearance(Resource.Style.LinkingProcessTypeCode);
                }

                _typeCode.Background = Resources.GetDrawable(Resource.Drawable.linking_process_badge, null);
            }

            // Each call adds a text binding and a visibility binding per label, six in all, to
            // _bindings, and they remain there until Unbind runs.
            Bind(document.TitleLabel, _title);
            Bind(document.DescriptionLabel, _description);            
            Bind(document.TypeCodeLabel, _typeCode);

            _divider.Visibility = hasDivider ? ViewStates.Visible : ViewStates.Gone;

            // A click on the row runs document.StartDocument through a RelayCommand.
            _dashboardDocumentLayout.SetCommand(nameof(_dashboardDocumentLayout.Click), new RelayCommand(document.StartDocument));
        }

        public void Unbind()
        {
            foreach (var binding in _bindings)
            {
                binding.Detach();
            }

            _bindings.Clear();
        }

        private void Bind(LabelControl input, TextView textField, ThemedHtmlParser parser = null)
        {
            var textBinding = new Binding<string, string>(input, () => input.Label, null, null, BindingMode.Default)
                .WhenSourceChanges(() =>
                {
                    // If the view already shows this text, nothing is posted to the main thread.
                    if (textField.Text == input.Label)
                    {
                        return;
                    }

                    // The source may change on any thread, so the text is set on the main thread.
                    // input.Label is read again when the posted action runs, so the latest value
                    // is used.
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                    {
                        if (parser != null)
                        {
                            parser.UpdateText(input.Label).ApplyToTextView(textField);
                        }
                        else
                        {
                            textField.Text = input.Label;
                        }
                    });
                });
        
            // A hidden label is set to Gone, so it takes no space in the row.
            var visibilityBinding = new Binding<bool, bool>(input, () => input.Visible)
                .WhenSourceChanges(() =>
                {
                    Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() =>
                    {
                        textField.Visibility = input.Visible ? ViewStates.Visible : ViewStates.Gone;
                        
                    });
                });

            AddBinding(textBinding);
            AddBinding(visibilityBinding);

            // The type-code badge is hidden from accessibility on every Bind call, whichever
            // TextView is being bound.
            _typeCode.ImportantForAccessibility = ImportantForAccessibility.No;
        }
        
        private void AddBinding(Binding binding)
        {
            _bindings.Add(binding);
        }
    }
}
