/*
 * Specialises the help-overlay page adapter for on-boarding pages, where each page model is an
 * OnBoardingModel whose Name selects a background colour and a drawable. ApplyStyle paints the
 * image's parent with GetPageColor, and GetLayout supplies the page layout. ReactToFontSizeChanges
 * measures a detached copy of that layout and rescales the image to fit. GetPageImageSourceId
 * looks up the drawable by name at run time.
 */
using System;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using pribeRel.Droid.Steps.HelpOverlay;
using pribeRel.Presentation.Contract.Steps.HelpOverlay;
using pribeRel.Presentation.Contract.Steps.OnBoarding;

namespace pribeRel.Droid.Steps.OnBoarding
{
    public class OnBoardingPageAdapter : HelpOverlayPageAdapter
    {
        /// <summary>
        /// Holds the same array instance passed to the base constructor, typed by its concrete
        /// element so GetPageColor can read Name by index.
        /// </summary>
        private readonly OnBoardingModel[] _overlayers;

        public OnBoardingPageAdapter(IHelpOverlayModel[] helpOverlays) : base(helpOverlays)
        {
            // Array covariance means the cast succeeds only if the array passed in really is an
            // OnBoardingModel array; any other IHelpOverlayModel array throws InvalidCastException
            // here.
            _overlayers = (OnBoardingModel[])helpOverlays;
        }

        /// <summary>
        /// Colours the image's parent rather than the image, passing a null theme; the cast throws
        /// if the parent is not a View.
        /// </summary>
        protected override void ApplyStyle(int index, ImageView imageView)
        {
            // Set ViewPager item background color
            ((View)imageView.Parent).SetBackgroundColor(GetPageColor(
                index, 
                imageView.Resources, 
                null));
        }
        protected override int GetLayout()
        {
            return Resource.Layout.onboarding_page;
        }

        /// <summary>
        /// Provides the page colour for the On Boarding Screens
        /// </summary>
        public Color GetPageColor(int index, Resources resources, Resources.Theme theme)
        {
            // The index must lie within the constructor's array, or this throws
            // IndexOutOfRangeException.
            switch (_overlayers[index].Name)
            {
                case OnBoardingStepScreens.WhatIsPribeRel:
                    return resources.GetColor(Resource.Color.OnBoardingYellow, theme);
                case OnBoardingStepScreens.BeforeYouStart:
                    return resources.GetColor(Resource.Color.preTerciaryColor, theme);
                case OnBoardingStepScreens.SignUpEmail:
                    return resources.GetColor(Resource.Color.OnBoardingRed, theme);
                case OnBoardingStepScreens.LoginSecurely:
                    return resources.GetColor(Resource.Color.OnBoardingOrange, theme);
                // Names without a dedicated colour get transparent, so whatever lies behind the
                // page shows through.
                default:
                    return Color.Transparent;
            }
        }

        protected override void ReactToFontSizeChanges(ImageView imageView, TextView title, TextView description)
        {
            // Runs the base adjustment first, then resizes imageView only if the drawable's aspect
            // ratio differs from the space the layout offers.
            base.ReactToFontSizeChanges(imageView, title, description);

            // Measure the view size
            var view = LayoutInflater.FromContext(imageView.Context).Inflate(GetLayout(), null);
            // Giving the inflated, detached copy the current drawable means measuring it leaves
            // the displayed page untouched.
            var overlayImage = view.FindViewById<ImageView>(Resource.Id.help_overlay_image);
            overlayImage.SetImageDrawable(imageView.Drawable);

            var textView = view.FindViewById<TextView>(Resource.Id.help_overlay_title);
            var textParent = (View)textView.Parent;
            var descriptionLayoutParameters = textParent.LayoutParameters;
            // The text container is pinned to the inherited ContentHeight, so the measurement
            // below allows for the text block at that height.
            descriptionLayoutParameters.Height = ContentHeight;
            textParent.LayoutParameters = descriptionLayoutParameters;

            var minWidth = imageView.Context.Resources.DisplayMetrics.WidthPixels;
            var minHeight = imageView.Context.Resources.DisplayMetrics.HeightPixels;
            // Measures the copy at exactly the screen size in pixels, so the measured sizes
            // reflect a full-screen page.
            view.Measure(View.MeasureSpec.MakeMeasureSpec(minWidth, MeasureSpecMode.Exactly), View.MeasureSpec.MakeMeasureSpec(minHeight, MeasureSpecMode.Exactly));

            var imageParent = (View) overlayImage.Parent;
            // Available width is the measured width minus side padding; for example, 1080 with 40
            // per side gives 1000.
            var measuredWidth = imageParent.MeasuredWidth - imageParent.PaddingLeft - imageParent.PaddingRight;
            var measuredHeight = imageParent.MeasuredHeight - imageParent.PaddingTop; // no bottom padding when showing

            // Casting to float avoids integer division: 1000 by 1500 gives about 0.667 instead of
            // 0.
            var measuredRatio = measuredWidth / (float) measuredHeight;

            var actualWith = overlayImage.Drawable.MinimumWidth;
            var actualHeight = overlayImage.Drawable.MinimumHeight;

            var actualRatio = actualWith / (float) actualHeight;

            // Ratios within 0.001 of each other need no resize, so the layout left by the base
            // call stays as it is.
            if (Math.Abs(measuredRatio - actualRatio) < 0.001)
            {
                return;
            }

            // Fits by the shorter side of the area: for a 1000×1500 area and a 500×500 drawable,
            // width is shorter, so the scale is 1000/500 = 2 and the image becomes 1000×1000.
            var scaleRatio = measuredWidth < measuredHeight
                ? measuredWidth / (float) actualWith
                : measuredHeight / (float) actualHeight;

            var layoutParameters = imageView.LayoutParameters;
            // The int cast truncates, so each dimension can come out up to one pixel short.
            layoutParameters.Width = (int)(actualWith * scaleRatio);
            layoutParameters.Height = (int)(actualHeight * scaleRatio);
            imageView.LayoutParameters = layoutParameters;
        }

        public override int GetPageImageSourceId(View container, IHelpOverlayModel model)
        {
            string image = string.Empty;
            // The as cast yields null for a model that is not an OnBoardingModel, and reading Name
            // then throws NullReferenceException.
            switch ((model as OnBoardingModel).Name)
            {
                case OnBoardingStepScreens.WhatIsPribeRel:
                    image = "OnBoardingPage_WhatIsPribeRel";
                    break;
                case OnBoardingStepScreens.BeforeYouStart:
                    image = "OnBoardingPage_BeforeYouStart";
                    break;
                case OnBoardingStepScreens.SignUpEmail:
                    image = "OnBoardingPage_SignUpEmail";
                    break;
                case OnBoardingStepScreens.LoginSecurely:
                    image = "OnBoardingPage_LoginSecurely";
                    break;
            }

            // Android resource names are lower-case, so the mapped name is lower-cased before the
            // lookup in the app package; GetIdentifier returns 0 when no drawable matches.
            return container.Resources.GetIdentifier(image.ToLower(), "drawable", container.Context.PackageName);
        }
    }
}
