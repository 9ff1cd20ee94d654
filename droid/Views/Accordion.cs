/*
 * Turns its first XML child into the collapsible body of an expandable section with a header title
 * and a rotating arrow. Construction inflates the view_accordion layout, and OnFinishInflate moves
 * the XML content into that layout's container. Bind links the header to a
 * DashboardStepSectionAccordionItem. A header click flips item.Expanded. The binding then calls
 * Update on the main thread, which stores the new state and posts Toggle. Toggle runs SlideDown or
 * SlideUp, and each animates the container height and the arrow angle together. The Expanded
 * property and _animatorSet are shared between the click handler and these animation methods.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Presentation.Contract.Steps.Dashboard;
using Xamarin.Essentials;

namespace pribeRel.Droid.Views
{
    public class Accordion : FrameLayout
    {
        private Context _context;
        private View _accordionView;
        private RelativeLayout _accordionHeader;
        private LinearLayout _accordionContainer;
        private View _accordionContent;
        private TextView _headerTitle;
        private ImageView _headerArrow;
        /// <summary>
        /// Holds the set most recently started by SlideDown or SlideUp. The header click handler
        /// reads it to ignore taps while an animation is still running.
        /// </summary>
        private AnimatorSet _animatorSet;

        public virtual bool Expanded { get; private set; }

        /// <summary>
        /// Rotation in degrees. The defaults are 270 when expanded and 90 when collapsed. The
        /// four-argument constructor can replace them from XML attributes.
        /// </summary>
        protected virtual int HeaderArrowExpandedDegrees { get; private set; } = 270;

        protected virtual int HeaderArrowCollapsedDegrees { get; private set; } = 90;

        public Accordion(Context context) : base(context)
        {
            Expanded = false;
            _context = context;
            Initialize();
        }

        public Accordion(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        protected Accordion(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Expanded = false;
        }

        public Accordion(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        /// <summary>
        /// The two- and three-argument constructors both chain here with zero style values, so
        /// inflation from XML takes this path.
        /// </summary>
        public Accordion(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
            Expanded = false;
            HeaderArrowExpandedDegrees = GetValueFromAttr(attrs, Resource.Styleable.Accordion_headerArrowExpandedDegrees, HeaderArrowExpandedDegrees);
            HeaderArrowCollapsedDegrees = GetValueFromAttr(attrs, Resource.Styleable.Accordion_headerArrowCollapsedDegrees, HeaderArrowCollapsedDegrees);
            _context = context;
            Initialize();
        }

        /// <summary>
        /// Each call obtains a new TypedArray from the Accordion styleable and recycles it in
        /// finally, even if GetInt throws. With no attrs, as for a view created in code, the
        /// default is returned unchanged.
        /// </summary>
        private int GetValueFromAttr(IAttributeSet attrs, int resId, int defaultValue)
        {
            if (attrs == null)
                return defaultValue;

            var attributes = Context.Theme.ObtainStyledAttributes(attrs, Resource.Styleable.Accordion, 0, 0);
            try
            {
                return attributes.GetInt(resId, defaultValue);
            }
            finally
            {
                attributes.Recycle();
            }
        }

        protected override void OnFinishInflate()
        {
            // Override on finish inflate to allow content to be set via binding
            base.OnFinishInflate();
            // get the already inflated text view (as a child of the framelayout)
            _accordionContent = GetChildAt(0);
            // remove the child we found and add it back accordion content layout
            RemoveAllViews();
            // Clears whatever view_accordion placed in the container, so the moved XML content is
            // its only child.
            _accordionContainer.RemoveAllViews();
            _accordionContainer.AddView(_accordionContent);
            // Only the first XML child is kept. Any further children were dropped by
            // RemoveAllViews above.
            AddView(_accordionView, 0);
        }

        private void Initialize()
        {
            // With no context there is no inflater, so the view fields stay unset.
            if (_context == null) return;

            var accordionService =
                _context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            // Inflated with this as the parent but not attached, so it gets this FrameLayout's
            // layout params. It is attached in OnFinishInflate once the content is in place.
            _accordionView = accordionService.Inflate(Resource.Layout.view_accordion, this, false);
            _accordionContainer = _accordionView.FindViewById<LinearLayout>(Resource.Id.vAccordionContainer);
            _accordionHeader = _accordionView.FindViewById<RelativeLayout>(Resource.Id.vAccordionHeader);
            _headerTitle = _accordionView.FindViewById<TextView>(Resource.Id.tvAccordionTitle);
            _headerArrow = _accordionView.FindViewById<ImageView>(Resource.Id.ivAccordionArrow);

            // Every constructor shown sets Expanded to false before this runs, so the collapsed
            // branch is taken. Height 0 hides the container until SlideDown grows it.
            if (Expanded)
            {
                _headerArrow.Rotation = HeaderArrowExpandedDegrees;
            }
            else
            {
                _headerArrow.Rotation = HeaderArrowCollapsedDegrees;
                _accordionContainer.LayoutParameters.Height = 0;
            }
        }
 
        /// <summary>
        /// Created by Bind and kept in a field, so that attach, detach and later Bind calls can
        /// unsubscribe the same delegate.
        /// </summary>
        private EventHandler _clickHandler;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Nothing to attach before Bind. Removing first keeps a re-attach from subscribing the
            // handler twice.
            if (_clickHandler == null) return;
            _accordionHeader.Click -= _clickHandler;
            _accordionHeader.Click += _clickHandler;
        }

        protected override void OnDetachedFromWindow()
        {
            _accordionHeader.Click -= _clickHandler;
            base.OnDetachedFromWindow();
            return;
        }

        /// <summary>
        /// This is an iterator, so nothing here runs, not even setting the title, until the caller
        /// enumerates. The click handler is wired only if enumeration continues past the single
        /// Binding, for example with foreach or ToList.
        /// </summary>
        public IEnumerable<Binding> Bind(DashboardStepSectionAccordionItem item)
        {
            _headerTitle.Text = item.Title.Label;

            // Every change of item.Expanded, including one caused by a click, is marshalled to the
            // main thread. There the animation is started and the header's accessibility text is
            // refreshed.
            yield return new Binding<bool, bool>(item.Expanded, () => item.Expanded.Value).WhenSourceChanges(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Catch object is disposed if page is no longer active.
                    try
                    {
                        Update(item.Expanded.Value);
                        
                        // Content description for accessibility.  Report the state of the item.
                        _accordionHeader.ContentDescription = $"{item.TitleDescription}. {item.Description}";
                    }
                    catch(ObjectDisposedException e)
                    {
                        System.Console.WriteLine($"Object disposed already. So ignoring exception.\n{e.Message}\n{e.StackTrace}");
                    }
                });
            });

            // Detaches the handler from any earlier Bind, so a header toggles only the item bound
            // last.
            _accordionHeader.Click -= _clickHandler;
            _clickHandler = (o, e) =>
            {
                // Test for animation running.  If we don't do this, can cause a crash.
                if (_animatorSet != null && _animatorSet.IsRunning) return;

                // Only the source value changes here. The binding above reacts to it and drives
                // the animation.
                item.Expanded.Value = !item.Expanded.Value;
            };
            _accordionHeader.Click += _clickHandler;
            
        }

        /// <summary>
        /// Expanded changes at once, but the animation starts 200 ms later. Example: collapsed with
        /// expand true sets Expanded to true, and after 200 ms Toggle calls SlideDown. A call with
        /// the current state returns without posting.
        /// </summary>
        private void Update(bool expand)
        {
            // Asks the view to drop any Toggle still queued by an earlier call, before the state
            // check.
            RemoveCallbacks(Toggle);

            if (Expanded == expand)
                return;
            
            Expanded = expand;
            PostDelayed(Toggle, 200);
        }

        private void Toggle()
        {
            // Reads Expanded when it runs, not when it was posted.
            if (Expanded)
            {
                SlideDown();
            }
            else
            {
                SlideUp();
            }
        }

        private void SlideDown()
        {
            // Grows the height from 0 to the content's measured height, over 200 ms with ease in
            // and out. The listener writes each value to the container, which keeps the final
            // pixel height afterwards.
            var heightValueAnimator = ValueAnimator.OfInt(0, GetAccordionContentHeight());
            var arrowRotationAnimator =
                ObjectAnimator.OfFloat(_headerArrow, "rotation", _headerArrow.Rotation, HeaderArrowExpandedDegrees);

            _animatorSet = new AnimatorSet();
            _animatorSet.SetInterpolator(new AccelerateDecelerateInterpolator());
            _animatorSet.SetDuration(200);
            _animatorSet.PlayTogether(heightValueAnimator, arrowRotationAnimator);
            heightValueAnimator.AddUpdateListener(new HeightUpdateListener(_accordionContainer));
            _animatorSet.Start();
        }

        private void SlideUp()
        {
            // Starts from the container's current laid-out height, not a measured one, and ends at
            // 0.
            var heightValueAnimator = ValueAnimator.OfInt(_accordionContainer.Height, 0);
            var arrowRotationAnimator =
                ObjectAnimator.OfFloat(_headerArrow, "rotation", _headerArrow.Rotation, HeaderArrowCollapsedDegrees);

            _animatorSet = new AnimatorSet();
            _animatorSet.SetDuration(200);
            _animatorSet.SetInterpolator(new AccelerateDecelerateInterpolator());
            _animatorSet.PlayTogether(heightValueAnimator, arrowRotationAnimator);
            heightValueAnimator.AddUpdateListener(new HeightUpdateListener(_accordionContainer));
            _animatorSet.Start();
        }

        private int GetAccordionContentHeight()
        {
            // The cast relies on OnFinishInflate having added the content to the LinearLayout
            // container.
            var accordionContentLayoutParams = _accordionContent.LayoutParameters as LinearLayout.LayoutParams;
            var contentWidth = Width - accordionContentLayoutParams.LeftMargin - accordionContentLayoutParams.RightMargin;
            // Width is capped at this view's width minus the content margins, and height is
            // unconstrained. Example: a width of 1080 with margins of 16 and 16 allows at most
            // 1048 px, and the returned height is what the content needs at that width.
            _accordionContent.Measure(
                MeasureSpec.MakeMeasureSpec(contentWidth, MeasureSpecMode.AtMost),
                MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            return _accordionContent.MeasuredHeight;
        }
    }

    internal class HeightUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
    {
        private readonly View _view;

        public HeightUpdateListener(View view)
        {
            _view = view;
        }
        
        public void OnAnimationUpdate(ValueAnimator animation)
        {
            // Sets the view's layout height to each animated value and requests layout, so the new
            // height shows on that frame.
            var value = (int) animation.AnimatedValue;
            _view.LayoutParameters.Height = value;
            _view.RequestLayout();
        }
    }
}
