/*
 * Base for liveness error details. Subclasses supply the title and text, while the code is fixed
 * at construction and read-only afterwards.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public abstract class LivenessErrorDetails
    {
        public abstract string Title { get; }
        public abstract string Content { get; }
        public abstract string ContentDescription { get; }

        public string ErrorCode { get; }

        protected LivenessErrorDetails(string errorCode)
        {
            ErrorCode = errorCode;
        }
    }
}
