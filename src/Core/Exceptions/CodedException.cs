using System;

namespace pribeRel.Core.Exceptions
{
    /// <summary>
    /// An exception that carries a code (e.g. CRY000001, NWK000001), a title and a description for the person using the app
    /// </summary>
    public class CodedException : Exception
    {
        public string Code { get; }

        public string Title { get; }

        public string Description { get; }

        public CodedException(string code, string title, string description) : this(code, title, description, null)
        {
        }

        /// <summary>
        /// The base message reads "code: description", e.g. "NWK000001: ..."; Title is kept only in
        /// its property.
        /// </summary>
        public CodedException(string code, string title, string description, Exception innerException)
            : base($"{code}: {description}", innerException)
        {
            Code = code;
            Title = title;
            Description = description;
        }
    }
}
