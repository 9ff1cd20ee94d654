/*
 * Describes why a liveness attempt failed, as a title, a description and an optional error code.
 * The warning branch fixes a generic title and a default retry text and always passes a code. The
 * info branch takes its own title and description and has no code.
 */
namespace pribeRel.Presentation.Contract.Steps.FacialVerification
{
    public abstract class LivenessFailureDetails
    {
        public string Title { get; }
        public string Description { get; }
        public string ErrorCode { get; }

        protected LivenessFailureDetails(string title, string description, string errorCode)
        {
            Title = title;
            Description = description;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Leaves ErrorCode null.
        /// </summary>
        protected LivenessFailureDetails(string title, string description)
        {
            Title = title;
            Description = description;
        }
    }

    public abstract class LivenessFailureWarningDetails : LivenessFailureDetails
    {
        private const string DescriptionValue = "Try again. If the issue persists, try again later.";

        private const string TitleValue = "Something went wrong";

        protected LivenessFailureWarningDetails(string errorCode) : base(TitleValue, DescriptionValue, errorCode)
        {
        }

        /// <summary>
        /// Keeps the generic title but replaces the default description.
        /// </summary>
        protected LivenessFailureWarningDetails(string errorCode, string description) : base(TitleValue, description, errorCode)
        {
        }   
    }

    public abstract class LivenessFailureInfoDetails : LivenessFailureDetails
    {
        protected LivenessFailureInfoDetails(string title, string description) : base(title, description)
        {
        }
    }

}
