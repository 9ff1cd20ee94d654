/*
 * Checks the app's input validation through real input objects: email, password entry and
 * confirmation, image type and size constraints, and birth and marriage dates. Each case sets a
 * value, then AssertValidation compares validity, validation state and error message together,
 * with an empty expected error meaning valid. The date tests first fix ServerDateTime to a known
 * day and build their input strings from it. They sit in the server time collection because that
 * clock is shared with the HTTP tests, which set it too.
 */
using System;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Inputs.Password;
using pribeRel.Services.Date;
using Xunit;

namespace pribeRel.Tests
{
    /// <summary>The input constraints, through the inputs that use them: the first failing constraint gives the message shown.</summary>
    public class InputConstraintTests
    {
        private const string Required = "This field is required";
        private const string Invalid = "This field is invalid";

        /// <summary>
        /// All three checks must agree, so an input that reports valid but keeps a stale message
        /// fails, and so does one that is invalid with no message.
        /// </summary>
        internal static void AssertValidation(IInput input, string expectedError)
        {
            Assert.Equal(expectedError == "", input.IsValid());
            Assert.Equal(expectedError == "" ? ValidationState.Valid : ValidationState.Invalid, input.ValidationState.ValidationState);
            Assert.Equal(expectedError, input.ValidationState.ErrorMessage);
        }

        [Theory]
        [InlineData(null, Required)]
        [InlineData("   ", Required)]                 // trimmed to nothing
        [InlineData(" jo@mail.com ", "")]             // the spaces around are trimmed
        [InlineData("jo.mail.com", Invalid)]
        [InlineData("jo@mail", Invalid)]
        [InlineData("jo@home@mail.com", Invalid)]
        [InlineData("abcdefghijk@mail.com", "")]      // 20 characters: the maximum
        [InlineData("abcdefghijkl@mail.com", Invalid)]
        public void EmailInput_IsMandatory_WellFormed_AndNoLongerThanItsMaximum(string value, string expectedError)
        {
            var input = new EmailInput("Email", "email", 20) { Value = value };

            AssertValidation(input, expectedError);
        }

        /// <summary>
        /// Each failing row breaks one rule only, so its message is that rule's. For example,
        /// "Abcdefgh1" has nine characters and passes every other rule. The two last rows sit at 60
        /// characters (3 plus 57), which passes, and at 61, which fails.
        /// </summary>
        public static TheoryData<string, string> Passwords => new TheoryData<string, string>
        {
            { null, Required },
            { "Abcdefgh1", "Password must contain at least 10 characters" },
            { "Abcdefghi1", "" },
            { "Abcdefghi!", "" },
            { "Abcdefghij", "Password must contain either a number or special character" },
            { "abcdefghi1", "Password must contain at least one uppercase character" },
            { "ABCDEFGHI1", "Password must contain at least one lowercase character" },
            { "Abcdefghi 1", Invalid }, // a space is not an allowed character
            { "Ab1" + new string('c', 57), "" }, // 60 characters: the maximum
            { "Ab1" + new string('c', 58), "Password must contain less than 60 characters" },
        };

        [Theory]
        [MemberData(nameof(Passwords))]
        public void PasswordEntry_NeedsTenToSixtyCharactersOfMixedCaseWithANumberOrSymbol(string value, string expectedError)
        {
            var input = new PasswordEntryInput("Password", "password", "registration") { Value = value };

            AssertValidation(input, expectedError);
        }

        [Theory]
        [InlineData("Abcdefghi1", "Abcdefghi1", "")]
        [InlineData("Abcdefghi1", "abcdefghi1", "Passwords do not match")]
        [InlineData("Abcdefghi1", "Abcdefghi2", "Passwords do not match")]
        [InlineData(null, "Abcdefghi1", "Passwords do not match")]
        [InlineData("Abcdefghi1", null, Required)]
        public void PasswordConfirmation_MustMatchTheEntryAsItIsNow(string entered, string confirmed, string expectedError)
        {
            // The entry's first value matches none of the confirmations. The first row can pass
            // only if the comparison is made when the confirmation is validated, against the value
            // set afterwards.
            var entry = new PasswordEntryInput("Password", "password", "registration") { Value = "Other1234x" };
            // A null confirmation gives Required before any comparison, while a null entry gives
            // the mismatch message.
            var confirmation = new PasswordConfirmEntryInput("Confirm", "confirm", entry) { Value = confirmed };
            entry.Value = entered; // the entry changed after the confirmation was typed

            AssertValidation(confirmation, expectedError);
        }

        private static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF, 0xE0 };
        private static readonly byte[] Png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 };
        private static readonly byte[] Bmp = { (byte)'B', (byte)'M' };

        /// <summary>
        /// Copies the header bytes to the start of an otherwise zero buffer. For example,
        /// Image(Jpeg, 100) is 100 bytes, four of header and 96 zeros, encoded as base64.
        /// </summary>
        private static string Image(byte[] header, int size)
        {
            var bytes = new byte[size];
            header.CopyTo(bytes, 0);
            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// The size rows use a 2 KB limit: 1900 decoded bytes pass and 2100 fail, whether a KB
        /// counts 1000 or 1024. Their base64 forms are 2536 and 2800 characters, both over the
        /// limit, so the pass shows the size is measured after decoding. Text that is not base64,
        /// empty text and null all fail rather than throw.
        /// </summary>
        public static TheoryData<IConstraint, string, bool> Images => new TheoryData<IConstraint, string, bool>
        {
            { new ImageTypeConstraint(ImageType.JPG), Image(Jpeg, 100), true },
            { new ImageTypeConstraint(ImageType.JPG), Image(Png, 100), false },
            { new ImageTypeConstraint(ImageType.JPG), "", false },
            { new ImageTypeConstraint(ImageType.JPG), null, false },
            { new ImageTypeConstraint(ImageType.PNG), Image(Png, 100), true },
            { new ImageTypeConstraint(ImageType.PNG), Image(Jpeg, 100), false },
            { new ImageTypeConstraint(ImageType.BMP), Image(Bmp, 100), true },
            { new ImageTypeConstraint(ImageType.BMP), Image(Jpeg, 100), false },
            { new ImageSizeInKBConstraint(2), Image(Jpeg, 1900), true },
            { new ImageSizeInKBConstraint(2), Image(Jpeg, 2100), false },
            { new ImageSizeInKBConstraint(2), "not base64!", false },
        };

        [Theory]
        [MemberData(nameof(Images))]
        public void ImageConstraints_CheckTheHeaderOfTheTypeAndTheSizeOfTheDecodedImage(IConstraint constraint, string base64, bool expected)
        {
            var result = constraint.IsSatisfied(base64);

            Assert.Equal(expected, result.Success);
            // A satisfied constraint must carry an empty message, and a failing one any non-empty
            // message.
            Assert.Equal(expected, result.ErrorMessage == "");
        }
    }

    /// <summary>Dates count back from the server's today, which is years away from the device's clock.</summary>
    [Collection("server time")]
    public class DateInputTests
    {
        private const string Invalid = "This field is invalid";

        [Theory]
        [InlineData("birth", 18, 0, "")]          // 18 today: the youngest allowed
        [InlineData("birth", 18, -1, Invalid)]    // 18 tomorrow
        [InlineData("birth", 100, 0, "")]         // the oldest allowed
        [InlineData("birth", 100, 1, Invalid)]
        [InlineData("marriage", 0, 1, "")]        // yesterday
        [InlineData("marriage", 0, 0, Invalid)]   // today is not accepted
        [InlineData("marriage", 0, -1, Invalid)]  // nor the future
        public void DateInput_AcceptsOnlyDatesInItsRangeOfServerTime(string kind, int yearsAgo, int daysAgo, string expectedError)
        {
            // Noon on 15 June 2000 makes every offset land on a known day. The inputs are then
            // built from ServerDateTime.Today rather than the device clock.
            ServerDateTime.Synchronise(new DateTime(2000, 6, 15, 12, 0, 0, DateTimeKind.Utc));
            IInput input = kind == "birth"
                ? new BirthDateInput("Date of birth", "dob", minAgeYears: 18, maxAgeYears: 100)
                : new MarriageDateInput("Date of marriage", "dd/mm/yyyy", "marriage");
            // The quoted slashes keep "/" literal whatever the culture's date separator. For
            // example, birth with 18 and -1 gives "16/06/1982", one day short of age 18.
            input.FromString(ServerDateTime.Today.AddYears(-yearsAgo).AddDays(-daysAgo).ToString("dd'/'MM'/'yyyy"));

            InputConstraintTests.AssertValidation(input, expectedError);
        }
    }
}
