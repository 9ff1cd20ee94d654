/*
 * Gender choices, including Unspecified.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public enum Gender
    {
        Male,
        Female,
        Unspecified,
    }
}
