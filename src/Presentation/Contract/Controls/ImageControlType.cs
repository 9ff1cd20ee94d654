/*
 * Image control kinds, with None as the zero-valued first member.
 */
namespace pribeRel.Presentation.Contract.Controls
{
    public enum ImageControlType
    {
        None,
        HamburgerImage,
        IdentityStrengthBar,
        IpLevelImage,
        OCRIntroDocumentImage,
    }
}
