/*
 * Titled section item whose Url is a tappable control.
 */
using System;

namespace pribeRel.Presentation.Contract.Steps
{
    public interface IStepSectionLinkItem: IStepSectionItem
    {
        StepSectionActionControl<String> Url { get; }
    }
}
