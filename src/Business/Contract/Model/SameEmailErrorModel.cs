/*
 * Builds a fixed error model holding one ERROR message, titled Same Email, made from code
 * EML000001 and its description, with an empty link list.
 */
using System.Linq;
using pribeRel.Business.Contract.Common.Application;

namespace pribeRel.Business.Contract.Model
{
    public class SameEmailErrorModel : BusinessErrorModel
    {
        public SameEmailErrorModel() : base(new[] { new Message(BusinessExceptionCode.EML000001.ToString(), "ERROR", "Same Email", BusinessExceptionCode.EML000001.GetDescription()) }, Enumerable.Empty<Common.Process.ResourceLink>())
        {
        }
    }
}
