/*
 * Wraps the AndroidX biometric prompt so callers can set a title, subtitle and negative-button
 * text through a fluent builder, then start authentication on a FragmentActivity. Each
 * Authenticate call first builds new prompt info, then a new prompt that carries the caller's
 * callback, and then shows it. Results come back on the activity's main executor.
 * BiometricCallback turns the AndroidX events into IBiometricCallback calls, and reports a tap on
 * the negative button as a cancellation rather than as an error.
 */
using Android.Content;
using AndroidX.Fragment.App;
using Java.Util.Concurrent;
using AndroidX.Biometric;
using AndroidX.Core.Content;

namespace pribeRel.Services.LocalAuthentication.Droid
{
    public class PribeRelBiometricManager
    {
        FragmentActivity _fragmentActivity;
        BiometricPrompt _biometricPrompt;
        BiometricPrompt.PromptInfo promptInfo;
        private string _title;
        private string _subtitle;
        private string _negativeButtonText;

        public PribeRelBiometricManager(Builder builder)
        {
            _fragmentActivity = builder.FragmentActivity;
            this._title = builder.Title;
            this._subtitle = builder.Subtitle;
            this._negativeButtonText = builder.NegativeButtonText;
        }

        /// <summary>
        /// Both the prompt info and the prompt are rebuilt before showing, so each call uses the
        /// callback passed to it. Calling the two Create methods alone shows nothing.
        /// </summary>
        public void Authenticate(IBiometricCallback newAuthenticationCallBack)
        {
            CreatePromptInfo();
            CreateBiometricPrompt(newAuthenticationCallBack);
            _biometricPrompt.Authenticate(promptInfo);
        }

        public void CreateBiometricPrompt(IBiometricCallback newAuthenticateCallback)
        {
            // The main executor makes every callback method run on the UI thread.
            IExecutor newMainExecutor = ContextCompat.GetMainExecutor(_fragmentActivity);
            BiometricCallback biometricCallback = new BiometricCallback(newAuthenticateCallback);
            _biometricPrompt = new BiometricPrompt(_fragmentActivity, newMainExecutor, biometricCallback);
        }

        public void CreatePromptInfo()
        {
            // AndroidX expects a title and non-empty negative-button text here unless device
            // credentials are allowed, so the builder should set both.
            promptInfo = new BiometricPrompt.PromptInfo.Builder()
                .SetTitle (_title)
                .SetSubtitle (_subtitle)
                .SetNegativeButtonText (_negativeButtonText)
                .Build();
        }

        /// <summary>
        /// The activity is fixed at construction. Each setter returns the same builder so calls can
        /// be chained, and any text left unset stays null.
        /// </summary>
        public sealed class Builder
        {
            public FragmentActivity FragmentActivity { get; private set; }
            public string Title { get; set; }
            public string Subtitle { get; set; }
            public string NegativeButtonText { get; set; }

            public Builder(FragmentActivity fragmentActivity)
            {
                this.FragmentActivity = fragmentActivity;
            }

            public Builder SetTitle(string title)
            {
                Title = title;
                return this;
            }

            public Builder SetSubtitle(string subtitle)
            {
                Subtitle = subtitle;
                return this;
            }

            public Builder SetNegativeButtonText(string negativeButtonText)
            {
                NegativeButtonText = negativeButtonText;
                return this;
            }

            public PribeRelBiometricManager Build() => new PribeRelBiometricManager(this);
        }
    }

    public sealed class BiometricCallback : BiometricPrompt.AuthenticationCallback
    {
        private readonly IBiometricCallback _biometricCallback;
        public BiometricCallback(IBiometricCallback callback)
        {
            _biometricCallback = callback;
        }

        public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);
            _biometricCallback.OnAuthenticationSuccessful();
        }


        /// <summary>
        /// Error code ErrorNegativeButton means the user dismissed the prompt with its negative
        /// button, so it is sent as OnAuthenticationCancelled. Every other code is passed on with
        /// its message text.
        /// </summary>
        public override void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);
            if(errorCode == BiometricPrompt.ErrorNegativeButton)
            {
                _biometricCallback.OnAuthenticationCancelled();
            } 
            else
            {
                _biometricCallback.OnAuthenticationError(errorCode, errString.ToString());
            }
        }

        /// <summary>
        /// AndroidX raises this for an unrecognised biometric while the prompt stays open, so it
        /// can fire several times before success or an error.
        /// </summary>
        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();
            _biometricCallback.OnAuthenticationFailed();
        }
    }

    public interface IBiometricCallback
    { 
        void OnAuthenticationFailed();
        void OnAuthenticationSuccessful();
        void OnAuthenticationError(int errorCode, string errString);
        void OnAuthenticationCancelled();
    }
}
