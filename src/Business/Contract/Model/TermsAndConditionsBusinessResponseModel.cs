/*
 * Carries terms and conditions messages together with the document's URL and version. It
 * implements both response interfaces, yet it stores no links, and neither the URL nor the version
 * is checked.
 */
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class TermsAndConditionsBusinessResponseModel : IBusinessResponseModel, IBusinessApiResponseModel
    {
        public IEnumerable<Message> Messages { get; }
        /// <summary>
        /// Links always returns null, so code that enumerates it needs a null check first.
        /// </summary>
        public IEnumerable<ResourceLink> Links => null;
        public string Version { get; }
        public string Url { get; }

        public TermsAndConditionsBusinessResponseModel(IEnumerable<Message> messages, string url, string version)
        {
            Messages = messages;
            Url = url;
            Version = version;
        }
    }
}
