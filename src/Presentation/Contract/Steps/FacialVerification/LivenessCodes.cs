/*
 * Three enums for liveness results: opaque code identifiers, error kinds and failure kinds.
 * Members take integer values by position, so inserting one in the middle of a list shifts every
 * later value.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public enum LivenessCodes
    {
        LIV000001,
        LIV000002,
        LIV000003,
        LIV000004,
        LIV000005,
        LIV000006,
        LIV000007,
        LIV000008,
        LIV000009,
        LIV000011,
        LV1000,
        LV1001,
    }

    public enum LivenessErrorCodes
    {
        CaptureAlreadyActive,
        NetworkError,
        CameraError,
        CameraPermissionDenied,
        ServerError,
        EncoderError,
        LightingModelError,
        GenericError,
        UnsupportedDevice,
        UnexpectedError
    }

    /// <summary>
    /// Failure kinds, kept as a separate enum from the error kinds above.
    /// </summary>
    public enum LivenessFailureCodes
    {
        AmbiguousOutcome,
        MotionTooMuchMovement,
        MotionTooMuchMouthMovement,
        LightingFaceTooBright,
        LightingTooDark,
        LightingBacklit,
        LightingFlashReflectionTooLow,
        GenericFailure,
    }
}
