/*
 * Reports whether a task response offers an authenticated API link other than a lone name-linking
 * one.
 */
using System.Linq;
using pribeRel.Business.Contract.Common.Process;
using pribeRel.Business.Contract.Model;

namespace pribeRel.Business.Extensions
{
    public static class TaskResponseModelExtensions
    {
        public static bool HasNextLinkExceptLinking(this BusinessTaskResponseModel result)
        {
            // More than one such link returns true. A single link returns false only when its URL
            // contains "nameLinkingProcess". No links returns false.
            var links = result.Links.Where(i => i.Target == TargetType.Api && i.AuthenticationMethod != AuthenticationType.None);
            if (links.Count() > 0)
                if (links.Count() > 1)
                    return true;
                else if (links.Single().Url.Contains("nameLinkingProcess"))
                    return false;
                else
                    return true;
            else
                return false;
        }

    }
}
