/*
 * Checkbox-style input holding a bool plus texts for its selected and deselected states; the copy
 * constructor carries both texts across along with the base copy.
 */
namespace pribeRel.Presentation.Contract.Inputs
{
    public class BooleanInput : FormInput<bool>
    {
        public string SelectedDescription { get; }

        public string DeselectedDescription { get; }

        public BooleanInput(BooleanInput copy, string locatorId) : base(copy, locatorId)
        {
            SelectedDescription = copy.SelectedDescription;
            DeselectedDescription = copy.DeselectedDescription;
        }

        public BooleanInput(string label, string locatorId, bool value, InputMetaData metadata,
            string selectedDescription = "", string deselectedDescription = "")
            : base(label, locatorId, metadata)
        {
            Value = value;
            SelectedDescription = selectedDescription;
            DeselectedDescription = deselectedDescription;
        }

        /// <summary>
        /// bool.Parse accepts "true" or "false" in any letter case and throws FormatException for
        /// any other text.
        /// </summary>
        public override void FromString(string value)
        {
            Value = bool.Parse(value);
        }
    }
}
