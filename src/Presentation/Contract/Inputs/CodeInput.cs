using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using pribeRel.Presentation.Contract.Constraints;

namespace pribeRel.Presentation.Contract.Inputs
{
    public class CodeInput : TextInput
    {
        // The gap between two code boxes, as a fraction of a box width.
        private const float BoxSpacing = 0.25f;

        public int Length { get; }

        /// <summary>
        /// The regex requires exactly length digits; for example, length 6 accepts "012345" but not
        /// "12345".
        /// </summary>
        public CodeInput(string label, string locatorId, int length, InputMetaData metadata = InputMetaData.VerificationCode)
            : base(label, locatorId, metadata, true)
        {
            Length = length;
            Constraints = new List<IConstraint>
            {
                new MandatoryConstraint("This field is required"),
                new RegexConstraint(new Regex("^[0-9]{" + length + "}$"), "This field is invalid")
            };
        }

        public override void FromString(string value)
        {
            Value = value;
        }

        /// <summary>
        /// Lays out one box per code character side by side across the given width; each box is heightScale times as high as it is wide.
        /// </summary>
        public IEnumerable<Rectangle> GenerateBoxRectangles(int width, float heightScale)
        {
            // The width covers Length boxes plus Length-1 gaps of a quarter box each. For example,
            // width 300 and Length 4 give 300/4.75, which truncates to 63; the gap is 15, and the
            // boxes sit at x 0, 78, 156 and 234, leaving 3 pixels spare.
            var boxWidth = (int)(width / (Length + (Length - 1) * BoxSpacing));
            var gap = (int)(boxWidth * BoxSpacing);
            var boxHeight = (int)(boxWidth * heightScale);

            // With Length 0, nothing is yielded even though the divisor above is negative.
            for (var i = 0; i < Length; i++)
            {
                yield return new Rectangle(i * (boxWidth + gap), 0, boxWidth, boxHeight);
            }
        }
    }
}
