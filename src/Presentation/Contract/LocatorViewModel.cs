/*
 * Builds locator ids from a fixed lowercase prefix, the step name and a dot. With StepName
 * "login", CreateLocatorIdentifier("title") ends in "login.title".
 */
using GalaSoft.MvvmLight;

namespace pribeRel.Presentation.Contract
{
    public abstract class LocatorViewModel : ViewModelBase
    {
        protected abstract string StepName { get; }

        protected virtual string LocatorIdPrefix => "priberel." + StepName + ".";

        protected string CreateLocatorIdentifier(string value) => LocatorIdPrefix + value;

    }
}
