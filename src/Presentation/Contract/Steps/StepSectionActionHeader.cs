/*
 * Adds a description to a tappable section action item, for use as a section header.
 */
using System;
namespace pribeRel.Presentation.Contract.Steps
{
    public abstract class StepSectionActionHeader : StepSectionActionItem
    {
        public StepSectionActionHeader(INavigationMediator navigationMediator, Action onTapped, string title, string locatorId, string description) : base(navigationMediator, onTapped, title, locatorId)
        {
            // Description is declared by the base class and set after the base constructor runs.
            Description = description;
        }
    }
}
