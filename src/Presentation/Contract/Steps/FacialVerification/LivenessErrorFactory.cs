/*
 * Maps a LivenessErrorCodes value to a new details object. The subclass it creates decides the
 * wording: recoverable, non-recoverable, or device-specific for an unsupported device.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public class LivenessErrorFactory
    {
        public static LivenessErrorDetails GetDetails(LivenessErrorCodes code)
        {
            switch (code)
            {
                case LivenessErrorCodes.CaptureAlreadyActive:
                    return new CaptureAlreadyActive();
                case LivenessErrorCodes.NetworkError:
                    return new NetworkError();
                case LivenessErrorCodes.CameraError:
                    return new CameraError();
                case LivenessErrorCodes.CameraPermissionDenied:
                    return new CameraPermissionDenied();
                case LivenessErrorCodes.ServerError:
                    return new ServerError();
                case LivenessErrorCodes.EncoderError:
                    return new EncoderError();
                case LivenessErrorCodes.LightingModelError:
                    return new LightingModelError();
                case LivenessErrorCodes.UnsupportedDevice:
                    return new UnsupportedDevice();
                case LivenessErrorCodes.UnexpectedError:
                    return new UnexpectedError();
                // Any value without a case, including an undefined enum value, gets the
                // non-recoverable DefaultLivenessError. The method therefore never returns null,
                // and callers need no null check.
                default:
                    return new DefaultLivenessError();
            }
        }
    }
}
