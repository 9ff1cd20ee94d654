/*
 * Accepts a base64 string whose decoded size, counted in units of 1000 bytes, is at most the
 * limit. A null value or malformed base64 gives "Invalid image".
 */
using System;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class ImageSizeInKBConstraint : IConstraint
    {
        private readonly float _value;

        public ConstraintType Type => ConstraintType.ImageSizeInKB;

        public ImageSizeInKBConstraint(float value)
        {
            _value = value;
        }

        public ConstraintValidationResult IsSatisfied(object value)
        {
            byte[] data = null;
            try
            {
                data = Convert.FromBase64String((string)value);
            }
            catch (ArgumentNullException)
            {
                return new ConstraintValidationResult(false, "Invalid image");
            }
            catch (FormatException)
            {
                return new ConstraintValidationResult(false, "Invalid image");
            }

            var fileSizeInBytes = data.Length;
            // The size is divided by 1000, not 1024: 2000 bytes gives 2, which passes a limit of
            // 2, while 2500 bytes gives 2.5 and fails.
            var fileSizeInKb = fileSizeInBytes * 0.001;
            var isValid = ((float)fileSizeInKb <= _value);
            return new ConstraintValidationResult(isValid, (isValid ? "" : "Image size is more than " + _value + ' ' + "KB"));
        }
    }
}
