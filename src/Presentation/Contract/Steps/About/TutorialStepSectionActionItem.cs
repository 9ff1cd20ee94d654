/*
 * Action item fixed to the title "How to use pribeRel". The two constructors differ only in
 * whether a description is passed to StepSectionActionItem; the description comes after the
 * locator identifier in the parameter list.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps.About
{
    public class TutorialStepSectionActionItem : StepSectionActionItem
    {
        public TutorialStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string rootLocatorIdentifier, string description) : base(navigationMediator, onTapped, "How to use pribeRel", rootLocatorIdentifier, description)
        {
        }

        public TutorialStepSectionActionItem(INavigationMediator navigationMediator, Action onTapped, string rootLocatorIdentifier) : base(navigationMediator, onTapped, "How to use pribeRel", rootLocatorIdentifier)
        {
        }
    }
}
