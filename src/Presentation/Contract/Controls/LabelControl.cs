/*
 * A plain label control that adds nothing to LabelledBaseControl except a concrete type.
 */
using EnsureThat;

namespace pribeRel.Presentation.Contract.Controls
{
    public class LabelControl : LabelledBaseControl
    {
        public LabelControl
        (
            string label,
            string locatorId
        ) : base(label, locatorId)  { }
    }
}
