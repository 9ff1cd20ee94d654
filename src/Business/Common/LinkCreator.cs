/*
 * Builds ResourceLink values that pair an address with an HTTP verb ("GET", "POST" or "PUT"), an
 * authentication type and a target type. Every public method sends its resource through
 * ResolveFullyQualifiedAddress, which leaves full addresses alone and prefixes relative ones with
 * the configured base URL. The anonymous variants fix the authentication type to Anonymous. The
 * only state is the injected IHttpConfig, whose BaseUrl is read on each call.
 */
using pribeRel.Business.Contract.Common;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Services.Http.Contract;
using System.Linq;

namespace pribeRel.Business.Common
{
    /// <summary>
    /// the <see cref="LinkCreator"/> uses the underlying HTTP <see cref="IHttpConfig"/>
    /// to create the appropriately qualified links.
    /// </summary>
    public class LinkCreator : ILinkCreator
    {
        IHttpConfig _httpConfig;

        public LinkCreator(IHttpConfig httpConfig)
        {
            _httpConfig = httpConfig;
        }

        public ResourceLink CreateGetLink(string resource, AuthenticationType authenticationType, TargetType targetType)
        {
            return new ResourceLink(ResolveFullyQualifiedAddress(resource), "GET", authenticationType, targetType);
        }

        public ResourceLink CreatePostLink(string resource, AuthenticationType authenticationType, TargetType targetType)
        {
            return new ResourceLink(ResolveFullyQualifiedAddress(resource), "POST", authenticationType, targetType);
        }

        public ResourceLink CreatePutLink(string resource, AuthenticationType authenticationType, TargetType targetType)
        {
            return new ResourceLink(ResolveFullyQualifiedAddress(resource), "PUT", authenticationType, targetType);
        }

        public ResourceLink CreateAnonymousGetLink(string resource, TargetType targetType)
        {
            return new ResourceLink(ResolveFullyQualifiedAddress(resource), "GET", AuthenticationType.Anonymous, targetType);
        }

        public ResourceLink CreateAnonymousPostLink(string resource, TargetType targetType)
        {
            return new ResourceLink(ResolveFullyQualifiedAddress(resource), "POST", AuthenticationType.Anonymous, targetType);
        }

        public ResourceLink CreateAnonymousPutLink(string resource, TargetType targetType)
        {
            return new ResourceLink(ResolveFullyQualifiedAddress(resource), "PUT", AuthenticationType.Anonymous, targetType);
        }

        private string ResolveFullyQualifiedAddress(string resourceFragment)
        {
            // Any fragment containing "http" anywhere, in any letter case, is treated as already
            // absolute and returned unchanged; a null fragment throws here.
            if (resourceFragment.ToLower().Contains("http"))
            {
                return resourceFragment;
            }
            return _httpConfig.BaseUrl + resourceFragment.TrimStart('/');
        }

    }
}
