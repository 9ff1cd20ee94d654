/*
 * Carries the messages and links a failed business call returns, and picks the message to report:
 * the first of type "error", compared ignoring case, else the first message of any type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class BusinessErrorModel
    {
        public IEnumerable<Message> Messages { get; }

        public IEnumerable<ResourceLink> Links { get; }

        /// <summary>
        /// The first message of type "error", otherwise the first message.
        /// </summary>
        public Message ErrorMessage =>
            Messages?.FirstOrDefault(message => "error".Equals(message.Type, StringComparison.OrdinalIgnoreCase))
            ?? Messages?.FirstOrDefault();

        /// <summary>
        /// Either list may be null; ErrorMessage then yields null rather than throwing, because it
        /// reads Messages through the null-conditional operator.
        /// </summary>
        public BusinessErrorModel(IEnumerable<Message> messages, IEnumerable<ResourceLink> links)
        {
            Messages = messages;
            Links = links;
        }
    }
}
