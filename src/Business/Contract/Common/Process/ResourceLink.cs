/*
 * Describes one server call: its URL, verb text, authentication method and target. All four are
 * fixed at construction.
 */
namespace pribeRel.Business.Contract.Common.Process
{
    public class ResourceLink
    {
        /// <summary>
        /// May be a path such as "/api/v1/version". The verb is plain text, and VersionComponent
        /// passes it in lowercase as "get".
        /// </summary>
        public string Url { get; }

        public string Verb { get; }

        public AuthenticationType AuthenticationMethod { get; }

        public TargetType Target { get; }

        public ResourceLink(string url, string verb, AuthenticationType authenticationMethod, TargetType target)
        {
            Url = url;
            Verb = verb;
            AuthenticationMethod = authenticationMethod;
            Target = target;
        }
    }
}
