/*
 * Builds a RecoverableDeadEndError from a business Message.
 */
using pribeRel.Business.Contract.Common.Application;

namespace pribeRel.Business.Contract {
    public class ResumableDeadEndError : RecoverableDeadEndError {
        /// <summary>
        /// A null Title becomes "An error has occurred", while Code and Description pass through
        /// unchanged.
        /// </summary>
        public ResumableDeadEndError(Message message)
            : base(message.Code, message.Title ?? "An error has occurred", message.Description) {
        }
    }
}
