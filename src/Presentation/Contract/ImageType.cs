/*
 * Image formats; ImageTypeConstraint compares decoded data with the header bytes of each one.
 */
namespace pribeRel.Presentation.Contract
{
    public enum ImageType
    {
        JPG,
        PNG,
        BMP,
    }
}
