/*
 * Holds the personal details form: given name, family name and date of birth inputs, registered in
 * Inputs, with a Done button that calls the step's OnNext. The getters read values back by finding
 * the input whose MetaData matches and casting it to its concrete type. The date getter then
 * parses the stored text with the date-of-birth format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using pribeRel.Contract.Steps.CapturePersonalDetails;
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Inputs;

namespace pribeRel.Presentation.Contract.Steps.CapturePersonalDetails
{
    public class CapturePersonalDetailsViewModel : FormViewModel
    {
        public LabelledButtonControl NextButton { get; }
        public ResourceImageControl PersonalDetailsImage { get; }
        public LabelControl PersonalDetailsHeadingLabel { get; }
        public PersonalDetailsNameInput GivenNameInput { get; }
        public PersonalDetailsNameInput FamilyNameInput { get; }
        public BirthDateInput DateofBirthInput { get; }
        protected override string StepName => "registration.personaldetails";

        public CapturePersonalDetailsViewModel(INavigationMediator navigationMediator, ICapturePersonalDetailsStep step) : base(navigationMediator)
        {
            GivenNameInput = new PersonalDetailsNameInput("Given name/s", CreateLocatorIdentifier("givennames"), false, 0, 102, InputMetaData.GivenName);
            FamilyNameInput = new PersonalDetailsNameInput("Family name", CreateLocatorIdentifier("familyname"), true, 1, 40, InputMetaData.FamilyName);
            DateofBirthInput = new BirthDateInput("Date of birth", CreateLocatorIdentifier("dateofbirth"), InputMetaData.DateOfBirth, 0, 100);

            Inputs = new List<IInput>
            {
                GivenNameInput,
                FamilyNameInput,
                DateofBirthInput
            };
            // OnNext is bound as a method group, so the button calls it on the step instance given
            // here.
            NextButton = new LabelledButtonControl(navigationMediator, step.OnNext, "Done", CreateLocatorIdentifier("done"), "Updates personal details");
            PersonalDetailsImage = new ResourceImageControl(CreateLocatorIdentifier("image"), "Provide personal details");
            PersonalDetailsHeadingLabel = new LabelControl("Personal details", CreateLocatorIdentifier("heading"));
        }

        public string GetFirstName()
        {
            // First throws InvalidOperationException if no input carries this MetaData, and the
            // cast throws if the match is not a PersonalDetailsNameInput; neither happens while
            // Inputs is the list set in the constructor.
            return ((PersonalDetailsNameInput) Inputs.First(input => input.MetaData == InputMetaData.GivenName)).Value;
        }

        public string GetLastName()
        {
            return ((PersonalDetailsNameInput) Inputs.First(input => input.MetaData == InputMetaData.FamilyName)).Value;
        }

        public DateTime GetDateOfBirth()
        {
            var dateStr = ((BirthDateInput) Inputs.First(input => input.MetaData == InputMetaData.DateOfBirth)).Value;
            // When the text is null or does not match the format exactly, TryParseExact returns
            // false and birthDate stays DateTime.MinValue, which is what the method returns.
            DateTime.TryParseExact(dateStr, DateFormat.DateOfBirth.GetFormat(),
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out var birthDate);
            return birthDate;
        }
    }
}
