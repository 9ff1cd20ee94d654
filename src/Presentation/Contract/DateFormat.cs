/*
 * Date format kinds; DateRangeConstraint turns one into a format string through GetFormat, for
 * both parsing and normalising.
 */
namespace pribeRel.Presentation.Contract
{
    public enum DateFormat
    {
        DateOfBirth,
        YellowMedicareCardExpiry,
        BlueMedicareCardExpiry,
        GreenMedicareCardExpiry,
        RegistrationDate,
        MarriageDate,
        AcquisitionDate,
    }
}
