/*
 * Carries the link that creates the email change into the first screen, and gives fixed answers
 * for the rest of IViewModel: no error, an empty message list, always valid and nothing to reset.
 */
using System.Collections.ObjectModel;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Presentation.Contract.Steps.UpdateEmail
{
    public class UpdateEmailContext : IViewModel
    {
        public string ScreenName => "Change email screen";
        public ResourceLink CreateLink { get; set; }
        public PageErrorMessage ErrorMessage => null;
        public ObservableCollection<PageMessage> Messages { get; } = new ObservableCollection<PageMessage>();
        public UpdateEmailContext(ResourceLink createLink)
        {
            CreateLink = createLink;
        }
        public bool IsValid()
        {
            return true;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Never assigned, so it always reads false.
        /// </summary>
        public bool ShowLoading { get; }
    }
}
