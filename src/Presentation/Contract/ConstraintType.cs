/*
 * Constraint kinds: each IConstraint reports one of these through its Type property. Members take
 * integer values by position, so inserting one shifts every later value.
 */
namespace pribeRel.Presentation.Contract
{
    public enum ConstraintType
    {
        Optional,
        Mandatory,
        MaxLength,
        MinLength,
        Equals,
        ImageType,
        ImageSizeInKB,
        Regex,
        DateFormat,
        DatePrevious,
        DateRange,
        MultipleChoice,
        AgeInYears,
        Group,
    }
}
