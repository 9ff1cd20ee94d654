/*
 * Device form factor kinds, including Unknown.
 */
namespace pribeRel.Presentation.Contract
{
    public enum FormFactor
    {
        Phone,
        Pad,
        Unknown,
    }
}
