/*
 * A labelled button that passes all five arguments straight to LabelledButtonControl and adds no
 * behavior of its own.
 */
using System;

namespace pribeRel.Presentation.Contract.Controls
{
    public class LabelledLinkButtonControl : LabelledButtonControl
    {
        public LabelledLinkButtonControl
        (
            INavigationMediator mediator,
            Action action,
            string label, 
            string locatorId, 
            string description
        ) : base(mediator, action, label, locatorId, description)
        {
            
        }
    }
}
