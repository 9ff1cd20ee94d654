/*
 * Accepts a base64 string only when its decoded bytes begin with the header that Value.GetBytes
 * returns for the configured ImageType. A null value or malformed base64 gives "Invalid image".
 * Too few bytes or a mismatched header gives an unsupported-type message that names the expected
 * type.
 */
using System;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class ImageTypeConstraint : IConstraint
    {
        public ConstraintType Type => ConstraintType.ImageType;

        public ImageType Value { get; }

        public ImageTypeConstraint(ImageType value)
        {
            Value = value;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            byte[] headerBytes = Value.GetBytes();
            byte[] imageBytes = null;

            int headerBytesLength = headerBytes.Length;
            try
            {
                imageBytes = Convert.FromBase64String((string)value);
            }
            catch (ArgumentNullException)
            {
                return new ConstraintValidationResult(false, "Invalid image");
            }
            catch (FormatException)
            {
                return new ConstraintValidationResult(false, "Invalid image");
            }

            // Guards the copy below, which would throw if fewer bytes were decoded than the header
            // holds.
            if (imageBytes.Length < headerBytesLength)
            {
                return new ConstraintValidationResult(false, "Unsupported image type (" + Value + ')');
            }

            byte[] imageHeaderBytes = new byte[headerBytesLength];
            Array.Copy(imageBytes, imageHeaderBytes, imageHeaderBytes.Length);

            // Compares byte by byte and stops at the first difference. Only the header is checked,
            // never the rest of the data.
            for (int i = 0; i < headerBytesLength; i++)
            {
                if (headerBytes[i] != imageHeaderBytes[i])
                {
                    return new ConstraintValidationResult(false, "Unsupported image type (" + Value + ')');
                }
            }

            return new ConstraintValidationResult(true, "");
        }
    }
}
