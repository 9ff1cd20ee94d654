/*
 * Presents a connection-failure alert with fixed wording for any error code.
 */
namespace pribeRel.Presentation.Contract
{
    public class ServiceUnavailablePresentationError : PresentationError
    {

        private const string AlertTitle = "Something went wrong";
        private const string AlertDescription = "There is a connection issue. Close pribeRel and try again.";

        /// <summary>
        /// Only the error code varies; the title and description are constants.
        /// </summary>
        public ServiceUnavailablePresentationError(string errorCode) : base(errorCode, AlertTitle, AlertDescription)
        {

        }
    }
}
