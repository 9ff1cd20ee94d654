namespace pribeRel.Presentation.Contract.Steps.OCR
{
    public interface IOCRResultStep : IStep
    {
        void OnDismissAsync();
    }

    //NOTE: To avoid renumbering of codes, any subsequent insertion must be done after the last element
    public enum OCRErrorCode
    {
        /// <summary>
        /// Values are implicit and start at 0, so OCR000001 is 0, CryptoException is 8 and
        /// FailedToScanError is 14.
        /// </summary>
        OCR000001,
        OCR000002,
        OCR000003,
        OCR000004,
        OCR000005,
        OCR000006,
        OCR000007,
        OCR000008,
        CryptoException,
        EmptyResults,
        DocumentIsWrongTypeOrNotSupported,
        CameraAccessError,
        BadResolutionError,
        UnexpectedError,
        FailedToScanError,
    }
}
