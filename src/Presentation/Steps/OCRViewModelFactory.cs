/*
 * Builds OCRResultViewModel instances with fixed title and body text for three scan outcomes, and
 * each one dismisses through the step's OnDismissAsync.
 */
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.OCR;

namespace pribeRel.Presentation.Steps
{
    public class OCRViewModelFactory
    {
        public static OCRResultViewModel GetErrorViewModel(IOCRResultStep step, INavigationMediator navigationMediator, OCRErrorCode errorCode)
        {
            // The code shown is the enum member name; for example, OCRErrorCode.CryptoException
            // becomes "CryptoException".
            return new OCRResultViewModel(navigationMediator, step.OnDismissAsync, "Something went wrong", "Try again or manually enter your details.", errorCode.ToString());
        }

        public static OCRResultViewModel GetEmptyViewModel(IOCRResultStep step, INavigationMediator navigationMediator, string errorCode)
        {
            // The body is HTML list markup of scanning tips, passed to the view model as a plain
            // string.
            return new OCRResultViewModel(navigationMediator, step.OnDismissAsync,
                "Need help scanning?", "<ul><li>Check there is enough light</li><li>Avoid reflection</li><li>Keep the card in frame</li><li>Try to keep a steady hand</li><li>Enter your details manually if you get stuck</li></ul>",
                errorCode);
        }

        public static OCRResultViewModel GetStatusCodeViewModel(IOCRResultStep step, INavigationMediator navigationMediator, string resultCode, string documentType)
        {
            // documentType is inserted as given; for example, "passport" gives "Check you are
            // scanning your passport and try again."
            return new OCRResultViewModel(navigationMediator, step.OnDismissAsync,
                "Check your ID document", $"Check you are scanning your {documentType} and try again.", resultCode);
        }
    }
}
