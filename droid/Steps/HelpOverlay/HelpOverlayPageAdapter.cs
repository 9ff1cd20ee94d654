/*
 * Pager adapter that turns an array of help overlay models into swipeable pages, each with an
 * image, title and description. InstantiateItem inflates a page, fills it, adds it to the pager
 * and returns the view itself as the page key, which IsViewFromObject and DestroyItem rely on. On
 * the first page it measures every overlay's text off screen and keeps the tallest height, then
 * fixes each page's text container to that height. Subclasses can swap the layout or style images
 * by position.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Java.Lang;
using pribeRel.Presentation.Contract.Steps.HelpOverlay;
using Math = System.Math;
using Object = Java.Lang.Object;

namespace pribeRel.Droid.Steps.HelpOverlay
{
    public class HelpOverlayPageAdapter : PagerAdapter
    {
        /// <summary>
        /// ContentHeight stays 0 until first measured; 0 marks it as not yet computed, so a
        /// measured result of 0 is computed again for the next page.
        /// </summary>
        protected readonly IHelpOverlayModel[] HelpOverlays;
        protected int ContentHeight;

        /// <summary>
        /// Optional callback run after each page is added to the pager, letting the owner adjust
        /// the page view.
        /// </summary>
        public Action<View> OnViewInstantiated { get; set; }

        public HelpOverlayPageAdapter(IHelpOverlayModel[] helpOverlays)
        {
            HelpOverlays = helpOverlays;
        }

        public override int Count => HelpOverlays.Length;

        /// <summary>
        /// Works because InstantiateItem returns the page view itself as the key object.
        /// </summary>
        public override bool IsViewFromObject(View view, Object @object) =>
            view == @object;

        [Obsolete]
        public override Object InstantiateItem(View container, int position)
        {
            var overlayView = LayoutInflater
                .FromContext(container.Context)
                .Inflate(GetLayout(), null);

            var overlay = HelpOverlays[position];
            var resId = GetPageImageSourceId(container, overlay);

            var imageView = overlayView.FindViewById<ImageView>(Resource.Id.helpItemImage);
            imageView.SetImageResource(resId);
            ApplyStyle(position, imageView);

            var titleLabel = overlayView.FindViewById<TextView>(Resource.Id.titleLabel);
            var descriptionLabel = overlayView.FindViewById<TextView>(Resource.Id.descriptionLabel);

            ReactToFontSizeChanges(imageView, titleLabel, descriptionLabel);

            titleLabel.Text = overlay.Title.Label;
            descriptionLabel.Text = overlay.Description.Label;

            ((ViewPager)container).AddView(overlayView);

            OnViewInstantiated?.Invoke(overlayView);

            return overlayView;
        }

        [Obsolete]
        public override void DestroyItem(View container, int position, Object @object) =>
            ((ViewPager)container).RemoveView((View)@object);

        /// <summary>
        /// Empty hook that subclasses can override to style a page's image by its position.
        /// </summary>
        protected virtual void ApplyStyle(int index, ImageView imageView)
        {
        }

        protected virtual void ReactToFontSizeChanges(ImageView imageView, TextView title, TextView description)
        {
            // Measuring runs once per adapter; for three overlays measuring 120, 180 and 150
            // pixels, every page gets 180.
            if (ContentHeight == 0)
            {
                ContentHeight = GetContentHeight(title.Context);
            }

            // Fix the layout height so we don't need to calculate on font change
            // This is a hack because the layout inflater stops responding to attached changes after calling MeasureSpec API
            var textParent = title.Parent as View;
            // Requires the text container's parent to be a LinearLayout, since the cast throws
            // otherwise.
            var layoutParams = (LinearLayout.LayoutParams) textParent.LayoutParameters;
            layoutParams.Height = ContentHeight;
            textParent.LayoutParameters = layoutParams;
        }

        protected virtual int GetLayout() =>
            Resource.Layout.list_item_help_overlay;

        private int GetContentHeight(Context context)
        {
            var heightBoundary = 0;

            var overlayView = LayoutInflater
                .FromContext(context)
                .Inflate(GetLayout(), null);

            var titleLabel = overlayView.FindViewById<TextView>(Resource.Id.titleLabel);
            var descriptionLabel = overlayView.FindViewById<TextView>(Resource.Id.descriptionLabel);
            var textViewContainer = titleLabel.Parent as View;
            var layoutParams = textViewContainer.LayoutParameters;

            // First set the container to wrap content in the sizing helper, so we can measure the content
            layoutParams.Height = ViewGroup.LayoutParams.WrapContent;
            textViewContainer.LayoutParameters = layoutParams;

            // Each overlay is measured at the full screen width with unbounded height, so the
            // result reflects wrapped text at that width.
            var screenWidth = context.Resources.DisplayMetrics.WidthPixels;
            foreach (var overlay in HelpOverlays)
            {
                titleLabel.Text = overlay.Title.Label;
                descriptionLabel.Text = overlay.Description.Label;

                overlayView.Measure(
                    View.MeasureSpec.MakeMeasureSpec(screenWidth, MeasureSpecMode.Exactly),
                    View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));

                heightBoundary = Math.Max(heightBoundary, textViewContainer.MeasuredHeight);
            }

            return heightBoundary;
        }

        public virtual int GetPageImageSourceId(View container, IHelpOverlayModel model)
        {
            // Resolves the image by name as a drawable in the app package, lowercased first; a
            // ResourceName of "HelpIntro" looks up helpintro, and a missing drawable gives 0.
            return container.Resources.GetIdentifier(model.Image.ResourceName.ToLower(),
                "drawable", container.Context.PackageName);
        }
    }

    public class OcrIntroPageAdapter : HelpOverlayPageAdapter
    {
        public OcrIntroPageAdapter(IHelpOverlayModel[] helpOverlays) : base(helpOverlays)
        {
        }

        /// <summary>
        /// Only the layout differs, and because GetContentHeight also calls GetLayout, measuring
        /// uses the OCR layout too.
        /// </summary>
        protected override int GetLayout() =>
            Resource.Layout.list_item_help_overlay_ocr;
    }
}
