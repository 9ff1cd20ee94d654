/*
 * String names of the three card colours. All lists them in the order green, blue, yellow.
 */
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract
{
    public static class MedicareCardType
    {
        public const string Green = "Green";
        public const string Blue = "Blue";
        public const string Yellow = "Yellow";

        public static readonly IEnumerable<string> All = new List<string>()
        {
            Green,
            Blue,
            Yellow
        };
    }
}
