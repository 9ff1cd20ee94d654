/*
 * New-password field that adds length and character-class checks to the inherited mandatory rule,
 * each with its own message. A final combined pattern also restricts characters to letters, digits
 * and the listed symbols, within MinLength to MaxLength characters.
 */
using pribeRel.Presentation.Contract.Constraints;
using System.Collections.Generic;
using System.Linq;

namespace pribeRel.Presentation.Contract.Inputs.Password
{
    public class PasswordEntryInput : PasswordInput
    {
        private const string SpecialCharSymbols = @"\d~!@#$%^&*\(\)\-_=+\[\]\{\}\\|;:\/\?.><,";
        /// <summary>
        /// Matches when at least one digit or listed symbol appears, because SpecialCharSymbols
        /// starts with \d; so "Abcdefghij!" matches.
        /// </summary>
        private const string MissingNumberRegex = "^(?=.*[" + SpecialCharSymbols +"]).*$";
        private const string MissingOneUppercaseRegex = "^(?=.*[A-Z]).*$";
        private const string MissingOneLowercaseRegex = "^(?=.*[a-z]).*$";
        private string _passwordRegex;

        public PasswordEntryInput
        (
            string label,
            string locatorId,
            string validationContext
        )
            : base
            (   
                label,
                locatorId,
                validationContext
            )
        {

            // Built in the constructor because it embeds MinLength and MaxLength, giving a length
            // range of 10 to 60. An input that passes the separate checks can still fail here if
            // it contains a character outside the allowed set, such as a space.
            _passwordRegex = $"^(?=.*[A-Z])(?=.*[a-z])(?=.*["+ SpecialCharSymbols + @")])[A-Za-z\d~!@#$%^&*\(\)\-_=+\[\]\{\}\\|;:\/\?.><,]{" + MinLength.ToString() + "," + MaxLength.ToString() + "}$";

            SetupConstraints();
        }

        private void SetupConstraints()
        {
            // Union places these rules after the inherited mandatory rule in Constraints.
            Constraints = Constraints.Union(
                new List<IConstraint>
                {
                    new MinLengthConstraint(MinLength, $"Password must contain at least " + MinLength.ToString() + " characters"),
                    new MaxLengthConstraint(MaxLength, $"Password must contain less than " + MaxLength.ToString() + " characters"),
                    new RegexConstraint(new System.Text.RegularExpressions.Regex(MissingNumberRegex),"Password must contain either a number or special character"),
                    new RegexConstraint(new System.Text.RegularExpressions.Regex(MissingOneUppercaseRegex), "Password must contain at least one uppercase character"),
                    new RegexConstraint(new System.Text.RegularExpressions.Regex(MissingOneLowercaseRegex), "Password must contain at least one lowercase character"),
                    new RegexConstraint(new System.Text.RegularExpressions.Regex(_passwordRegex),"This field is invalid")
                });
        }
    }
}
