using System.Linq;

namespace pribeRel.Business.Contract.Model
{
    /// <summary>
    /// A password for the key store: 32 letters and digits, with at least one upper-case letter, one lower-case letter and one digit.
    /// </summary>
    public class PasswordRandomStringSpecification : RandomStringSpecification
    {
        public PasswordRandomStringSpecification()
            : base(32, "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789")
        {
        }

        public override bool IsValid(string value)
        {
            // The base check runs first, so a null or wrong-length value fails before the
            // character-class checks enumerate it.
            return base.IsValid(value)
                   && value.Any(char.IsUpper)
                   && value.Any(char.IsLower)
                   && value.Any(char.IsDigit);
        }
    }
}
