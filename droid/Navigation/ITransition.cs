/*
 * Declares a transition with a string Identifier and a method returning its TransitionInfo, chosen
 * by the reverse flag.
 */
using Android.Runtime;
using pribeRel.Droid.Constants;
using static Android.Resource;
using Activity = Android.App.Activity;

namespace pribeRel.Droid.Navigation
{
    [Register(nameof(ITransition) + AssemblyConstants.Namespace)]
    public interface ITransition
    {
        string Identifier { get; }

        TransitionInfo GetTransitionInfo(bool reverse);
    }
}
