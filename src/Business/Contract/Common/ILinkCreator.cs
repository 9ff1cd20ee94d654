/*
 * Builds ResourceLink values for GET, POST and PUT requests to a resource, each with an
 * authentication type and a target.
 */
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Common
{
    public interface ILinkCreator
    {
        ResourceLink CreateGetLink(string resource, AuthenticationType authenticationType, TargetType targetType);

        ResourceLink CreatePostLink(string resource, AuthenticationType authenticationType, TargetType targetType);

        ResourceLink CreatePutLink(string resource, AuthenticationType authenticationType, TargetType targetType);

        /// <summary>
        /// The anonymous variants take no authentication argument, unlike VersionComponent, which
        /// builds its link by hand with verb "get" and AuthenticationType.Anonymous.
        /// </summary>
        ResourceLink CreateAnonymousGetLink(string resource, TargetType targetType);

        ResourceLink CreateAnonymousPostLink(string resource, TargetType targetType);

        ResourceLink CreateAnonymousPutLink(string resource, TargetType targetType);
    }
}
