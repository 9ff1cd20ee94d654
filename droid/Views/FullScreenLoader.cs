/*
 * Shows a blocking loading dialog built from an inflated layout that holds a shimmer container and
 * a loader image. Show opens the dialog; once the dialog is actually shown, the dim is cleared,
 * the shimmer starts and the image fades in, and the dim rises to 0.6 as the fade begins. Dismiss
 * stops the shimmer, cancels the fade and closes the dialog. Every step checks the owning
 * activity, which is known only when the context is an AppCompatActivity; with any other context,
 * Show does nothing.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Facebook.Shimmer;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using Android.Animation;

namespace pribeRel.Droid.Views
{
    public class FullScreenLoader
    {
        private const int ShimmerDirectionTopToBottom = 1;

        private readonly Dialog _dialog;
        private EventHandler _showEventHandler;
        
        private readonly ShimmerFrameLayout _loadingContainer;
        private readonly ImageView _loader;

        private readonly Color _baseColor;
        private readonly Color _highlightColor;

        private readonly long _loadingStartEndDuration = 500;
        private readonly long _shimmerAnimationDuration = 1000;
        
        private readonly long _startDelay;
        private ObjectAnimator alphaAnimator;

        private AppCompatActivity _activity;

        public FullScreenLoader(Context context, bool cancelable = false, IDialogInterfaceOnCancelListener cancelListener = null)
        {
            _activity = context as AppCompatActivity;
            var view = (context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater).Inflate(Resource.Layout.loader_layout, null);
            _loadingContainer = view.FindViewById<ShimmerFrameLayout>(Resource.Id.loadingContainer);
            _loader = view.FindViewById<ImageView>(Resource.Id.loader);

            _dialog = new Dialog(context, Resource.Style.LoaderTheme);
            _dialog.SetTitle(" ");
            _dialog.SetContentView(view);
            // Cancelable defaults to false, so the back key doesn't close the loader;
            // cancelListener runs when a cancel does happen.
            _dialog.SetCancelable(cancelable);
            _dialog.SetOnCancelListener(cancelListener);

            _baseColor = context.Resources.GetColor(Resource.Color.lightGray, context.Theme);
            _highlightColor = context.Resources.GetColor(Resource.Color.graytInactiveBackground, context.Theme);
        }

        public void Show()
        {
            // Skipping when the dialog is already showing, or when the activity is finishing or
            // destroyed, avoids opening a window for an activity that is going away.
            if (_dialog.IsShowing || _activity == null || _activity.IsFinishing || _activity.IsDestroyed)
                return;

            // Removing the previous handler before replacing it keeps repeated Show calls from
            // stacking handlers; the new handler also removes itself, so it runs once per showing.
            _dialog.ShowEvent -= _showEventHandler;
            _showEventHandler = (dialog, args) =>
            {
                SetDialogBackgroundDarker(0);
                _dialog.ShowEvent -= _showEventHandler;
                StartAnimation();
            };
            _dialog.ShowEvent += _showEventHandler;
            _dialog.Show();
        }

        /// <summary>
        /// The dim amount runs from 0 (none) to 1 (full); the changed attributes are written back
        /// to the window only while the dialog is showing.
        /// </summary>
        private void SetDialogBackgroundDarker(float amountOfDimness)
        {
            if (_activity == null || _activity.IsDestroyed || _activity.IsFinishing)
                return;
            
            var lp = _dialog.Window.Attributes;
            lp.DimAmount = amountOfDimness;
            if (_dialog.IsShowing)
                _dialog.Window.Attributes = lp;
        }
        
        private void StartAnimation()
        {
            if (!_dialog.IsShowing || _activity == null || _activity.IsDestroyed || _activity.IsFinishing)
                return;

            // Resetting alpha to 0 first makes every start fade in from invisible, even if an
            // earlier fade was cut off.
            _loader.Alpha = 0;
            _loader.Visibility = ViewStates.Visible;
           
            UpdateShimmer(_baseColor, _highlightColor);
            _loadingContainer.StartShimmer();
            
            // Cancels a fade still running from an earlier show, so two animators never drive the
            // same alpha.
            if (alphaAnimator != null && alphaAnimator.IsRunning)
                alphaAnimator.Cancel();

            alphaAnimator = ObjectAnimator.OfFloat(_loader, "alpha", 0, 1);
            alphaAnimator.SetDuration(_loadingStartEndDuration);
            alphaAnimator.StartDelay = _startDelay;
            alphaAnimator.AnimationStart += delegate
            {
                SetDialogBackgroundDarker(0.6f);
            };
            alphaAnimator.Start();
        }
        
        /// <summary>
        /// When the activity is finishing or destroyed, the shimmer and the fade are still stopped,
        /// but the dialog is not dismissed.
        /// </summary>
        private void DismissAnimation()
        {
            if (_loadingContainer.IsShimmerStarted)
                _loadingContainer.StopShimmer();

            if (alphaAnimator != null && alphaAnimator.IsRunning)
                alphaAnimator.Cancel();

            if (_dialog.Context != null && _dialog.IsShowing)
            {
                if (_activity != null)
                {
                    if (_activity.IsFinishing || _activity.IsDestroyed)
                        return;
                }
                _dialog.Dismiss();
            }
                
        }
        
        private void UpdateShimmer(Color baseColor, Color highlightColor)
        {
            var builder = new Shimmer.ColorHighlightBuilder();
            builder.SetDirection(ShimmerDirectionTopToBottom);
            builder.SetTilt(0f);
            builder.SetBaseColor((int)baseColor);
            builder.SetHighlightColor((int)highlightColor);
            builder.SetBaseAlpha(1f);
            builder.SetHighlightAlpha(1f);
            builder.SetDuration(_shimmerAnimationDuration);
            var shimmer = builder.Build();
            _loadingContainer.SetShimmer(shimmer);
        }
        
        /// <summary>
        /// Wraps an action as a drawable animation-end callback; the _invoked flag limits it to one
        /// call, even if the end is reported more than once.
        /// </summary>
        private sealed class CallbackAnimationListener : Android.Graphics.Drawables.Animatable2AnimationCallback
        {
            private readonly Action _action;
            private bool _invoked;

            public CallbackAnimationListener(Action action) { _action = action; }

            public override void OnAnimationEnd(Android.Graphics.Drawables.Drawable drawable)
            {
                if (!_invoked)
                {
                    _invoked = true;
                    _action();
                }
            }
        }
        
        public void Dismiss()
        {
            // There is nothing to stop when the dialog isn't showing; DismissAnimation repeats
            // this check together with the activity state checks.
            if (_dialog == null || !_dialog.IsShowing)
            {
                return;
            }
            
           DismissAnimation();
        }

        /// <summary>
        /// Returns the same Dialog instance that the constructor created.
        /// </summary>
        public Dialog GetDialog()
        {
            return _dialog;
        }
    }
}
