/*
 * A password form field whose constructor fills Constraints with a required check, length bounds,
 * three pattern checks each with its own message, and one combined pattern that rejects the whole
 * value with a generic message. FromString stores the raw text as Value.
 */
using pribeRel.Presentation.Contract.Constraints;
using System.Text.RegularExpressions;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class PasswordInput : FormInput<string>
    {
        private readonly string _passwordRegex;
        /// <summary>
        /// Escaped character-class body rather than a standalone pattern; it includes \d, so digits
        /// count as symbols here.
        /// </summary>
        public static string SpecialCharSymbols => "\\d~!@#$%^&*\\(\\)\\-_=+\\[\\]\\{\\}\\\\|;:\\/\\?.><,";
        public static string MissingNumberRegex => $"^(?=.*[{SpecialCharSymbols}]).*$";
        public static string MissingOneUppercaseRegex => @"^(?=.*[A-Z]).*$";
        public static string MissingOneLowercaseRegex => @"^(?=.*[a-z]).*$";

        public PasswordInput(string label, string locatorId, string validationContext, int minLength, int maxLength, InputMetaData inputMetaData = InputMetaData.Password) : base(label, locatorId, inputMetaData, validationContext)
        {
            // Tripled braces emit literal ones around the bounds, so minLength 8 and maxLength 20
            // give {8,20}; the final class admits only letters, digits and listed symbols, so a
            // space fails here.
            _passwordRegex = $"^(?=.*[A-Z])(?=.*[a-z])(?=.*[{SpecialCharSymbols})])[A-Za-z{SpecialCharSymbols}]{{{minLength},{maxLength}}}$";
            Constraints = new IConstraint[]
                {
                    new MandatoryConstraint("This field is required"),

                    new MinLengthConstraint(minLength, $"Password must contain at least {minLength} characters"),

                    new MaxLengthConstraint(maxLength, $"Password must contain less than {maxLength} characters"),

                    new RegexConstraint(new Regex(MissingNumberRegex), $"Password must contain either a number or special character"),

                    new RegexConstraint(new Regex(MissingOneUppercaseRegex), $"Password must contain at least one uppercase character"),

                    new RegexConstraint(new Regex(MissingOneLowercaseRegex), $"Password must contain at least one lowercase character"),

                    new RegexConstraint(new Regex(_passwordRegex), "This field is invalid"),

                };
        }

        public override void FromString(string value)
        {
            Value = value;
        }
    }
}
