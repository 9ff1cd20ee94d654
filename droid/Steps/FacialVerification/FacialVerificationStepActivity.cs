/*
 * Translates outcomes reported by the iProov Android SDK into presentation-layer liveness results.
 * One factory maps a string feedback code to a failure-details object, and the other maps an
 * exception to an error-details object. Both are stateless static lookups with a catch-all
 * default, so unknown codes or exception types still yield a usable result rather than null or a
 * throw. Each call returns a new instance.
 */
using System;
using System.Runtime.CompilerServices;
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Android.Net;
using Android.OS;
using Android.Views;
using AndroidX.Biometric;
using pribeRel.Services.Log.Contract;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.FacialVerification;
using pribeRel.Services.Dependency.Contract;
using OrbitANZBinding.Droid;
using OrbitMedicareBinding.Droid;
using PageControl = pribeRel.Presentation.Contract.Controls.PageControl;
using Color = Android.Graphics.Color;
using Android.Views.InputMethods;
using Java.Util.Concurrent.Atomic;
using pribeRel.Droid.Views;
using pribeRel.Presentation.Contract.Steps;
using Xamarin.Essentials;
using OrbitMrzBinding.Droid;

namespace pribeRel.Droid.Steps.FacialVerification
{
    public class FacialVerificationFailureFactory
    {
        /// <summary>
        /// Matching is exact and case-sensitive; a null code matches no case and falls to the
        /// default.
        /// </summary>
        public static LivenessFailureDetails GetCommonFailure(String feedbackCode)
        {
            switch (feedbackCode)
            {
                case "ambiguous_outcome":
                    return new AmbiguousOutcome();
                case "motion_too_much_movement":
                    return new MotionTooMuchMovement();
                case "lighting_flash_reflection_too_low":
                    return new LightingFlashReflectionTooLow();
                case "lighting_backlit":
                    return new LightingBacklit();
                case "lighting_too_dark":
                    return new LightingTooDark();
                case "lighting_face_too_bright":
                    return new LightingFaceTooBright();
                case "motion_too_much_mouth_movement":
                    return new MotionTooMuchMouthMovement();
                // Covers every unlisted code, such as one the SDK adds later, so the caller always
                // gets a non-null failure.
                default:
                    return new DefaultLivenessFailure();
            }
        }
    }
    public class FacialVerificationErrorFactory
    {
        public static LivenessErrorDetails GetCommonError(Exception error)
        {
            // Matches on the runtime type of the exception; a null error matches no type pattern
            // and returns the default error.
            switch(error)
            {
                case iProov.Android.CameraException _:
                    return new CameraError();
                case iProov.Android.CameraPermissionException _:
                    return new CameraPermissionDenied();
                case iProov.Android.UnexpectedErrorException _:
                    return new UnexpectedError();
                case iProov.Android.ServerException _:
                    return new ServerError();
                case iProov.Android.NetworkException _:
                    return new NetworkError();
                case iProov.Android.UnsupportedDeviceException _:
                    return new UnsupportedDevice();
                case iProov.Android.CaptureAlreadyActiveException _:
                    return new CaptureAlreadyActive();
                // Any other exception type, including ones from outside the iProov namespace, maps
                // to the generic liveness error.
                default:
                    return new DefaultLivenessError();
            }
        }
    }
}
