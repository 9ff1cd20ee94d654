/*
 * Builds a collapsible panel: a clickable header with a title and a rotating arrow above a content
 * area that animates its height open and shut. The constructor inflates the layout into itself and
 * reads the expanded flag and border settings from XML attributes. One of the Init overloads must
 * then be called to put a description view into the content area and to draw the border. If the
 * panel starts collapsed, it is collapsed at that point. Header clicks flip Expanded, which runs
 * SlideDown or SlideUp. Each slide cancels any running animation, then drives the content height
 * and the arrow rotation together.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using pribeRel.Presentation.Contract.Controls;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace pribeRel.Droid.Views.DropDownView
{
    public class DropDownView : LinearLayout
    {
        private readonly View _dropDownView;
        private readonly View _headerView;
        private readonly TextView _title;
        private readonly ImageView _arrow;
        private readonly LinearLayout _content;
        private int _dropdownBodyPadding;
        private AnimatorSet _animatorSet;
        /// <summary>
        /// Starts true, is overwritten from the drop_down_expanded attribute in the constructor,
        /// and then tracks the state the panel is showing or animating towards.
        /// </summary>
        private bool _expand = true;

        private readonly bool _hasBorders;
        private readonly Color _borderColor;
        private readonly int _borderWidth;

        protected virtual bool Expanded
        {
            get => _expand;
            set
            {
                // Setting the current value does nothing, so no animation restarts.
                if (_expand == value)
                {
                    return;
                }
                _expand = value;
                Toggle();
            }
        }

        /// <summary>
        /// The arrow rotates to 270 degrees when open and 90 when closed, starting from whatever
        /// rotation it has at that moment.
        /// </summary>
        protected virtual int HeaderArrowExpandedDegrees { get; private set; } = 270;
        protected virtual int HeaderArrowCollapsedDegrees { get; private set; } = 90;

        public DropDownView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Density turns dp into pixels. At density 2, the elevation is 10 px and the shadow
            // shift is 6 px.
            var scale = context.Resources.DisplayMetrics.Density;

            Elevation = 5 * scale;

            // Moving the outline down by 3 dp makes the elevation shadow fall mostly below the
            // panel.
            OutlineProvider = new BottomShadowOutlineProvider(Convert.ToInt32(3 * scale));
            // Inflating with attachToRoot true puts the layout inside this view, so the child
            // lookups below find its parts.
            _dropDownView = GetView().FindViewById(Resource.Id.DropDownView_Root);
            _headerView = _dropDownView.FindViewById(Resource.Id.DropDownView_Header_Root);
            _title = _dropDownView.FindViewById<TextView>(Resource.Id.DropDownView_Title);
            _content = _dropDownView.FindViewById<LinearLayout>(Resource.Id.DropDownView_ContentView);
            _arrow = _dropDownView.FindViewById<ImageView>(Resource.Id.DropDownView_arrow);

            // Setting the property, not the field, triggers the slide animation.
            _headerView.Click += (sender, e) => Expanded = !Expanded;

            var typedArray = Context.Theme.ObtainStyledAttributes(
                attrs,
                Resource.Styleable.DropDownView,
                0, 0);

            try
            {
                // Attributes that are absent fall back to these defaults: expanded, bordered, a
                // gray border and a width of 3.
                _expand = typedArray.GetBoolean(Resource.Styleable.DropDownView_drop_down_expanded, true);
                _hasBorders = typedArray.GetBoolean(Resource.Styleable.DropDownView_drop_down_borders, true);
                _borderColor = typedArray.GetColor(Resource.Styleable.DropDownView_drop_down_borderColor, Color.Gray);
                _borderWidth = typedArray.GetInteger(Resource.Styleable.DropDownView_drop_down_borderWidth, 3);
            }
            finally
            {
                // Android requires the TypedArray to be recycled. The finally block does this even
                // if a read throws.
                typedArray.Recycle();
            }
        }
        public DropDownView(IntPtr a, JniHandleOwnership b) : base(a, b)
        {
        }

        /// <summary>
        /// Wraps a TitledLabelControl as a bold HTML text view. It returns the two bindings so the
        /// caller can hold on to them while the panel lives.
        /// </summary>
        public IEnumerable<GalaSoft.MvvmLight.Helpers.Binding> Init(TitledLabelControl titledLabelControl)
        {
            var descriptionTV = new TextViewHTML(Context)
            {
                HasBoldText = true,
                HtmlOption = FromHtmlOptions.ModeLegacy,
                TextAlignment = TextAlignment.Gravity,
                VerticalScrollBarEnabled = false
            };
            descriptionTV.SetTextSize(global::Android.Util.ComplexUnitType.Px, Resources.GetDimensionPixelSize(Resource.Dimension.font_sub_heading));
            _dropdownBodyPadding = Resources.GetDimensionPixelSize(Resource.Dimension.triple_margin);
            descriptionTV.SetLineSpacing(Resources.GetDimensionPixelSize(Resource.Dimension.line_spacing), 1);
            // The top padding is a third of the others. With triple_margin at 48 px, the padding
            // is 48, 16, 48, 48.
            descriptionTV.SetPadding(_dropdownBodyPadding, _dropdownBodyPadding / 3, _dropdownBodyPadding, _dropdownBodyPadding);
            descriptionTV.SetTextColor(Color.Black);

            var bindings = new List<GalaSoft.MvvmLight.Helpers.Binding>();
            bindings.Add(this.SetBinding(titledLabelControl, () => titledLabelControl.Title).WhenSourceChanges(() =>
            {
                // The source may change on any thread, so the view updates are posted to the main
                // thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    _title.Text = titledLabelControl.Title;
                });
            }));
            bindings.Add(this.SetBinding(titledLabelControl, () => titledLabelControl.Label).WhenSourceChanges(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    descriptionTV.UpdateText(titledLabelControl.Label);
                });
            }));

            Init(descriptionTV);
            return bindings;
        }

        public void Init(string title, string titleLocatorId, View description)
        {
            _title.Text = title;

            Init(description);
        }

        private void Init(View description)
        {
            // The description fills the width, and its height wraps its content.
            _content.AddView(description, new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent));

            if (_hasBorders)
            {
                var shape = new GradientDrawable();
                shape.SetColor(Color.Transparent);
                shape.SetStroke(_borderWidth, _borderColor);
                _dropDownView.Background = shape;
            }

            // A panel that starts collapsed runs SlideUp once here, animating from the content's
            // current height down to 0.
            if (!_expand)
            {
                Toggle();
            }
        }

        private View GetView()
        {
            // Returns the root passed in, because the layout is attached to it.
            return ((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.DropDownView, this, true);
        }

        private void Toggle()
        {
            if (_expand)
            {
                SlideDown();
            }
            else
            {
                SlideUp();
            }
        }

        public void SlideDown()
        {
            // Always opens from 0 up to the content's measured natural height.
            var valueAnimator = ValueAnimator.OfInt(0, GetContentHeight());
            var arrowAnimator = ObjectAnimator.OfFloat(_arrow, "rotation",
                _arrow.Rotation, HeaderArrowExpandedDegrees);

            // A running set is cancelled first so that two animations do not write the height at
            // the same time.
            if (_animatorSet != null && (_animatorSet.IsStarted || _animatorSet.IsPaused || _animatorSet.IsRunning))
            {
                _animatorSet.Cancel();
            }

            _animatorSet = new AnimatorSet();
            _animatorSet.SetInterpolator(new AccelerateDecelerateInterpolator());
            _animatorSet.SetDuration(200);
            _animatorSet.PlayTogether(valueAnimator, arrowAnimator);

            // Each frame writes the animated height into the content's layout params. When the
            // animation ends, that last pixel value stays as the fixed height.
            valueAnimator.AddUpdateListener(new HeightUpdateListener(_content));

            _animatorSet.Start();
        }

        public void SlideUp()
        {
            // Closes from the content's present pixel height down to 0.
            var valueAnimator = ValueAnimator.OfInt(_content.Height, 0);
            var arrowAnimator = ObjectAnimator.OfFloat(_arrow, "rotation",
                _arrow.Rotation, HeaderArrowCollapsedDegrees);

            if (_animatorSet != null && (_animatorSet.IsStarted || _animatorSet.IsPaused || _animatorSet.IsRunning))
            {
                _animatorSet.Cancel();
            }

            _animatorSet = new AnimatorSet();
            _animatorSet.SetDuration(200);
            _animatorSet.SetInterpolator(new AccelerateDecelerateInterpolator());
            _animatorSet.PlayTogether(valueAnimator, arrowAnimator);

            valueAnimator.AddUpdateListener(new HeightUpdateListener(_content));
            _animatorSet.Start();
        }

        private int GetContentHeight()
        {
            var contentParam = _content.LayoutParameters as LayoutParams;
            // The width is capped at this panel's width less the content margins. The height is
            // left unconstrained, so MeasuredHeight is the height the content wants. For example,
            // with a width of 600 and margins of 20 each, the cap is 560.
            var widthSpec = MeasureSpec.MakeMeasureSpec(Width - contentParam.LeftMargin - contentParam.RightMargin, MeasureSpecMode.AtMost);
            var settingsSpec = MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);

            _content.Measure(widthSpec, settingsSpec);
            return _content.MeasuredHeight;
        }
    }

    internal class HeightUpdateListener : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener 
    {
        private readonly View _view;

        public HeightUpdateListener(View view)
        {
            _view = view;
        }

        /// <summary>
        /// Applies one animation frame to the view's height and asks for a new layout so the change
        /// shows.
        /// </summary>
        public void OnAnimationUpdate(ValueAnimator animation)
        {
            var animatedValue = (int) animation.AnimatedValue;
            _view.LayoutParameters.Height = animatedValue;
            _view.RequestLayout();
        }
    }

    internal class BottomShadowOutlineProvider : ViewOutlineProvider
    {
        private readonly int _yShift;
        private readonly float _scaleX = 1.0f;
        private readonly float _scaleY = 1.0f;
        public BottomShadowOutlineProvider(int yShift)
        {
            _yShift = yShift;
        }
        public override void GetOutline(View view, Outline outline)
        {
            var size = new Rect();
            // With no background, the rect stays empty before the shift.
            view.Background?.CopyBounds(size);
            // With both factors at 1.0, the rect is unchanged. A 100 by 40 rect gives an inset of
            // (100 − 100) / 2 = 0 on each side.
            Scale(size, _scaleX, _scaleY);
            size.Offset(0, _yShift);
            // A radius of 0 makes the shadow outline a plain rectangle.
            outline.SetRoundRect(size, 0f);
        }

        private void Scale(Rect rect, float scaleX, float scaleY)
        {
            var height = rect.Width() * scaleX;
            var width = rect.Height() * scaleY;
            var scaleHeight = (rect.Width() - height) / 2;
            var scaleWidth = (rect.Height() - width) / 2;
            rect.Set(Convert.ToInt32(rect.Left + scaleHeight), Convert.ToInt32(rect.Top + scaleWidth),
                Convert.ToInt32(rect.Right - scaleHeight), Convert.ToInt32(rect.Bottom - scaleWidth));
        }
    }
}
