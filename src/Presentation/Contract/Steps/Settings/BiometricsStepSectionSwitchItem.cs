/*
 * The switch row for the biometrics setting. It adds nothing to StepSectionSwitchItem and forwards
 * the tap handler, title, selected and enabled state, and locator root.
 */
using System;
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract.Steps.Settings
{
    public class BiometricsStepSectionSwitchItem : StepSectionSwitchItem
    {
        public BiometricsStepSectionSwitchItem(INavigationMediator navigationMediator, Action onTapped, string title, bool selected, bool enabled, string rootLocatorIdentifier)
            : base(navigationMediator, onTapped, title, selected, enabled, rootLocatorIdentifier) { }
    }
}
