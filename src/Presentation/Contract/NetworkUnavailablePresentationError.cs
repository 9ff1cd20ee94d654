/*
 * Fixed no-connection error that keeps only the caller's code. It supplies a set title and a
 * description that contains HTML line breaks and an anchor to a help page.
 */
namespace pribeRel.Presentation.Contract
{
    public class NetworkUnavailablePresentationError : PresentationError
    {
        private const string AlertTitle = "No internet connection";

        private static readonly string AlertDescription = "Check you are connected to the internet and flight mode is turned off.<br/><br/>Quit pribeRel and try again.<br/><br/><a href=\"https://www.pribeRel.gov.au/need-help\">Visit pribeRel</a> to get help.";

        public NetworkUnavailablePresentationError(string errorCode)
            : base(
                  code: errorCode,
                  title: AlertTitle,
                  description: AlertDescription
              )
        { }
    }
}
