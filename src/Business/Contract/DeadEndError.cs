using pribeRel.Business.Contract.Common.Application;
using pribeRel.Core.Exceptions;

namespace pribeRel.Business.Contract
{
    /// <summary>
    /// An error the process cannot go on from.
    /// </summary>
    public class DeadEndError : CodedException
    {
        /// <summary>
        /// Takes its code, title and description from the message, so a null message throws here.
        /// </summary>
        public DeadEndError(Message message) : this(message.Code, message.Title, message.Description)
        {
        }

        public DeadEndError(string code, string title, string description) : base(code, title, description)
        {
        }
    }
}
