/*
 * An immutable message with a code, a type, a title and a description, all set once through the
 * constructor.
 */
namespace pribeRel.Business.Contract.Common.Application
{
    public class Message
    {
        public string Code { get; }

        public string Type { get; }

        public string Title { get; }

        public string Description { get; }

        public Message(string code, string type, string title, string description)
        {
            Code = code;
            Type = type;
            Title = title;
            Description = description;
        }
    }
}
