/*
 * Returns a fixed byte sequence for each image type. JPG and PNG each have their own sequence, and
 * any other value falls back to the UTF-8 bytes of a two-character string.
 */
using System.Text;

namespace pribeRel.Presentation.Contract
{
    public static class ImageTypeExtensions
    {
        public static byte[] GetBytes(this ImageType imageType)
        {
            switch (imageType)
            {
                case ImageType.JPG:
                    return new byte[] { 255, 216 };
                case ImageType.PNG:
                    return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 };
                default:
                    return Encoding.UTF8.GetBytes("BM");
            }
        }
    }
}
