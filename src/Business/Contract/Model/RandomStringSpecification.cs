using System.Linq;

namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// How long a random string is, which characters it is drawn from, and what makes it acceptable.
    /// </summary>
    public abstract class RandomStringSpecification
    {
        public int Length { get; }

        public string CharacterSet { get; }

        protected RandomStringSpecification(int length, string characterSet)
        {
            Length = length;
            CharacterSet = characterSet;
        }

        public virtual bool IsValid(string value)
        {
            // Null fails instead of throwing; the length must match exactly and every character
            // must come from CharacterSet.
            return value != null && value.Length == Length && value.All(CharacterSet.Contains);
        }
    }
}
