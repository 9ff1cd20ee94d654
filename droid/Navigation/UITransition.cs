/*
 * Picks the enter and exit animation resource IDs for an activity switch from a TransitionIntent.
 * GetTransitionInfo checks rules in order. ReplaceAll always fades. Next it looks up a key built
 * from the from-step name, to-step name and command in a table of specific transitions, first as
 * given and then with the steps swapped; a swapped match asks the transition for its reverse
 * animation. Overlay steps or same-step transitions then fade, and finally Back slides one way and
 * everything else the other. Step names come from the step type's first qualifying interface,
 * falling back to its base class name.
 */
using pribeRel.Presentation.Contract.Steps.AccountDetails;
using pribeRel.Presentation.Contract.Steps.AccountSetup;
using pribeRel.Presentation.Contract.Steps.About;
using pribeRel.Presentation.Contract.Steps.Authenticate;
using pribeRel.Presentation.Contract.Steps.Browse;
using pribeRel.Presentation.Contract.Steps.DocumentIdentitySuccess;
using pribeRel.Presentation.Contract.Steps.FacialVerificationIntro;
using pribeRel.Presentation.Contract.Steps.Linking;
using pribeRel.Presentation.Contract.Steps.Linking.Document;
using pribeRel.Presentation.Contract.Steps.OCR;
using pribeRel.Presentation.Contract.Steps.OnBoarding;
using pribeRel.Presentation.Contract.Steps.RecoverableDeadEnd;
using pribeRel.Presentation.Contract.Steps.ResentEmailVerificationCode;
using pribeRel.Presentation.Contract.Steps.Settings;
using pribeRel.Presentation.Contract.Transition;
using System;
using System.Collections.Generic;
using System.Linq;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Steps.AuthRequest;

namespace pribeRel.Droid.Navigation
{
    //
    // How transition animations work:
    // The animation applied to the naving-from step (exit animation) is not the animation that gets applied to the nav-to step.
    // e.g. nav-to step animation = nav-from step exit animation + nav-to step enter animation (applied to the UI element on the new screen)
    // So the animations need to be matched up for a nice looking transition animation. 
    // e.g. if the nav-from step's exit animation is "R_l" meaning it comes in from the right and goes to the left on exit, then the nav-to 
    // step's enter animation should be the opposite of this (left to right) to create the desired effect overall. 
    // e.g.
    // n-from exit animation = (slide out to left) and n-to enter animation = (slide in from left) = expected combined animation (from left to right)
    // nav-from exit animation = (slide out to right) and nav-to enter animation = (slide in from right) = expected combined animation (right to left)
    //
    public static class TransitionCreator
    {
        /// <summary>
        /// Identifiers must be unique: ToDictionary throws on a duplicate key when the lookup is
        /// first built.
        /// </summary>
        private static readonly ITransition[] _transitions = new ITransition[]
        {
            new AccountSetupToOnBoardingTransition(),
            new DashboardToAboutTabTransition(),
            new DashboardToAccountDetailsTabTransition(),
            new DashboardToSettingsTabTransition(),

            new DocumentSuccessToDashboardTransition(),
            new ChangeOfNameCertificateToLinkingDocumentSelectionTransition(),
            new MarriageCertificateToLinkingDocumentSelectionTransition(),
            new FacialVerificationIntroFromPassportToDashboardTransition()
        };

        /// <summary>
        /// Built on first lookup, which happens only for intents whose command is not ReplaceAll.
        /// </summary>
        private static readonly Lazy<IDictionary<string, ITransition>> _transitionDictionary = new Lazy<IDictionary<string, ITransition>>(() =>
        {
            return _transitions.ToDictionary(x => x.Identifier);
        });

        private static readonly TransitionInfo _defaultForwardTransition = new TransitionInfo(Resource.Animation.enter_slide_right_in_left_out, Resource.Animation.exit_slide_right_in_left_out);
        private static readonly TransitionInfo _defaultBackwardTransition = new TransitionInfo(Resource.Animation.enter_slide_left_in_right_out, Resource.Animation.exit_slide_left_in_right_out);
        private static readonly TransitionInfo _defaultOverlayTransition = new TransitionInfo(Resource.Animation.enter_fade_in_fade_out, Resource.Animation.exit_fade_in_fade_out);

        public static TransitionInfo GetTransitionInfo(TransitionIntent intent)
        {
            // ReplaceAll fades regardless of which steps are involved, before any table lookup.
            if (intent.Command == Command.ReplaceAll)
            {
                return _defaultOverlayTransition;
            }

            // Example: a step implementing IAccountSetupStep going to one implementing
            // IOnBoardingStep with Command.Replace gives the key
            // IAccountSetupStep_IOnBoardingStep_Replace, if those are the interfaces GetInterface
            // picks. That key is AccountSetupToOnBoardingTransition's Identifier, so the new
            // screen slides up in while the old one fades.
            var key = GetKey(intent);
            // key = FromStep_ToStep_Command
            if (_transitionDictionary.Value.TryGetValue(key, out var transition))
            {
                return transition.GetTransitionInfo(false);
            }

            // Swapping the steps lets one entry cover the way back with the same command;
            // OnBoarding to AccountSetup under Replace is found here and gets the reverse pair, a
            // fade in with a slide down out.
            key = GetKey(intent, true);
            // key = ToStep_FromStep_Command
            if (_transitionDictionary.Value.TryGetValue(key, out transition))
            {
                return transition.GetTransitionInfo(true);
            }

            // Leaving or entering an overlay fades; ToStep == FromStep compares references, so
            // only the same step object counts.
            if (IsOverlay(intent.ToStep) || IsOverlay(intent.FromStep) || intent.ToStep == intent.FromStep)
            {
                return _defaultOverlayTransition;
            }

            // With no specific match, Back slides left in right out and every other command slides
            // right in left out.
            if (intent.Command == Command.Back)
            {
                return _defaultBackwardTransition;
            }

            return _defaultForwardTransition;
        }

        private static string GetKey(TransitionIntent intent, bool reverse = false)
        {
            var firstStep = reverse ? intent.ToStep : intent.FromStep;
            var secondStep = reverse ? intent.FromStep : intent.ToStep;

            // Same layout as BaseTransition.Identifier; a null step contributes an empty segment,
            // which no registered identifier has, so such intents fall through to the defaults.
            return $"{GetInterface(firstStep)}_{GetInterface(secondStep)}_{intent.Command.ToString()}";
        }

        private static string GetInterface(IStep step)
        {
            if (step is null)
            {
                // If the step is null we wont be be able to retrieve the interfaces
                return string.Empty;
            }

            // Takes the first interface GetInterfaces reports other than IStep and names
            // containing IActionableStep; that method promises no order, so a step with several
            // qualifying interfaces may map to any of them.
            var name = step.GetType().GetInterfaces().FirstOrDefault(type => type != typeof(IStep) && !type.Name.Contains("IActionableStep"))?.Name;
            if (!string.IsNullOrWhiteSpace(name))
                return name;

            // Fallback for steps with no qualifying interface; the BaseDashboardActionableStep
            // constant used by the dashboard transitions can only match through this base type
            // name.
            return step.GetType().BaseType.Name;
        }

        /// <summary>
        /// Type checks against a fixed set of step contracts; GetTransitionInfo applies it to both
        /// the target and the source step, so closing an overlay also fades.
        /// </summary>
        private static bool IsOverlay(IStep newStep)
        {
            // Overlays are steps that only partially fill the screen and not dependent on the step under/below the current step
            if (newStep is IResetConfirmationStep || newStep is ILogoutConfirmationStep ||
                newStep is IForgottenPasswordStep || newStep is IResentEmailVerificationCodeStep ||
                newStep is IRecoverableDeadEndStep ||
                newStep is IOCRResultStep ||
                newStep is pribeRel.Presentation.Contract.Steps.Alerts.AlertStep ||
                newStep is IAuthRequestStep)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Animation resource pair used with OverridePendingTransition: enterAnimation for the incoming
    /// activity, exitAnimation for the outgoing one.
    /// </summary>
    public class TransitionInfo
    {
        public readonly int enterAnimation;
        public readonly int exitAnimation;

        public TransitionInfo(int enterAnimation, int exitAnimation)
        {
            this.enterAnimation = enterAnimation;
            this.exitAnimation = exitAnimation;
        }
    }

    /// <summary>
    /// Subclasses supply the three name parts; Action is a Command name, so an entry only matches
    /// intents with exactly that command.
    /// </summary>
    public abstract class BaseTransition : ITransition
    {
        protected const string BaseDashboardActionableStep = "BaseDashboardActionableStep";

        public string Identifier => $"{FromStepName}_{ToStepName}_{Action}";

        public abstract TransitionInfo GetTransitionInfo(bool reverse);

        protected abstract string FromStepName { get; }
        protected abstract string ToStepName { get; }
        protected abstract string Action { get; }
    }

    /// <summary>
    /// Forward gives the same pair as the default forward slide, and reverse the default backward
    /// slide.
    /// </summary>
    public abstract class SlideRightInLeftOutTransition : BaseTransition
    {
        public override TransitionInfo GetTransitionInfo(bool reverse)
        {
            if (!reverse)
            {
                return new TransitionInfo(Resource.Animation.enter_slide_right_in_left_out, Resource.Animation.exit_slide_right_in_left_out);
            }
            return new TransitionInfo(Resource.Animation.enter_slide_left_in_right_out, Resource.Animation.exit_slide_left_in_right_out);
        }
    }

    /// <summary>
    /// Mirror of SlideRightInLeftOutTransition: forward slides left in right out, reverse slides
    /// right in left out.
    /// </summary>
    public abstract class SlideLeftInRightOutTransition : BaseTransition
    {
        public override TransitionInfo GetTransitionInfo(bool reverse)
        {
            if (!reverse)
            {
                return new TransitionInfo(Resource.Animation.enter_slide_left_in_right_out, Resource.Animation.exit_slide_left_in_right_out);
            }
            return new TransitionInfo(Resource.Animation.enter_slide_right_in_left_out, Resource.Animation.exit_slide_right_in_left_out);
        }
    }

    /// <summary>
    /// Fades in both directions, ignoring reverse.
    /// </summary>
    public abstract class FadeInFadeOutTransition : BaseTransition
    {
        public override TransitionInfo GetTransitionInfo(bool reverse)
        {
            return new TransitionInfo(Resource.Animation.enter_fade_in_fade_out, Resource.Animation.exit_fade_in_fade_out);
        }
    }

    /// <summary>
    /// Forward slides the new screen up over the fading old one; reverse fades the new screen in
    /// while the old one slides down out.
    /// </summary>
    public abstract class SlideUpFadeOutTransition : BaseTransition
    {
        public override TransitionInfo GetTransitionInfo(bool reverse)
        {
            if (!reverse)
            {
                return new TransitionInfo(pribeRel.Droid.Resource.Animation.enter_slide_up_in, Resource.Animation.exit_fade_in_fade_out);
            }
            return new TransitionInfo(Resource.Animation.enter_fade_in_fade_out, pribeRel.Droid.Resource.Animation.exit_slide_down_out);
        }
    }

    /// <summary>
    /// Opposite pairing to SlideUpFadeOutTransition, so its forward direction looks like that
    /// class's reverse.
    /// </summary>
    public abstract class SlideDownFadeInTransition : BaseTransition
    {
        public override TransitionInfo GetTransitionInfo(bool reverse)
        {
            if (!reverse)
            {
                return new TransitionInfo(Resource.Animation.enter_fade_in_fade_out, pribeRel.Droid.Resource.Animation.exit_slide_down_out);
            }
            return new TransitionInfo(pribeRel.Droid.Resource.Animation.enter_slide_up_in, Resource.Animation.exit_fade_in_fade_out);
        }
    }

    public class AccountSetupToOnBoardingTransition : SlideUpFadeOutTransition
    {
        protected override string FromStepName => typeof(IAccountSetupStep).Name;
        protected override string ToStepName => typeof(IOnBoardingStep).Name;
        protected override string Action => Command.Replace.ToString();
    }

    /// <summary>
    /// The three dashboard transitions share a source and an animation and differ in target and
    /// command: Tab here, ChildTab and SiblingTab below.
    /// </summary>
    public class DashboardToAboutTabTransition : SlideUpFadeOutTransition
    {
        protected override string FromStepName => BaseDashboardActionableStep;
        protected override string ToStepName => typeof(IAboutStep).Name;
        protected override string Action => Command.Tab.ToString();
    }

    public class DashboardToAccountDetailsTabTransition : SlideUpFadeOutTransition
    {
        protected override string FromStepName => BaseDashboardActionableStep;
        protected override string ToStepName => typeof(IAccountDetailsStep).Name;
        protected override string Action => Command.ChildTab.ToString();
    }

    public class DashboardToSettingsTabTransition : SlideUpFadeOutTransition
    {
        protected override string FromStepName => BaseDashboardActionableStep;
        protected override string ToStepName => typeof(ISettingsStep).Name;
        protected override string Action => Command.SiblingTab.ToString();
    }

    /// <summary>
    /// Forward from the success step to a dashboard step; the reverse lookup also gives a
    /// dashboard-to-success Forward intent the fade-in, slide-down pair.
    /// </summary>
    public class DocumentSuccessToDashboardTransition : SlideUpFadeOutTransition
    {
        protected override string FromStepName => typeof(IDocumentIdentitySuccessStep).Name;
        protected override string ToStepName => BaseDashboardActionableStep;
        protected override string Action => Command.Forward.ToString();
    }

    /// <summary>
    /// Keyed on Back, so a Forward from the intro step into the edit step matches neither direction
    /// and uses the default slide.
    /// </summary>
    public class ChangeOfNameCertificateToLinkingDocumentSelectionTransition : SlideDownFadeInTransition
    {
        protected override string FromStepName => typeof(ChangeOfNameCertificateDocumentManualEditStep).Name;
        protected override string ToStepName => typeof(LinkingDocumentIntroStep).Name;
        protected override string Action => Command.Back.ToString();
    }

    public class MarriageCertificateToLinkingDocumentSelectionTransition : SlideDownFadeInTransition
    {
        protected override string FromStepName => typeof(MarriageCertificateDocumentManualEditStep).Name;
        protected override string ToStepName => typeof(LinkingDocumentIntroStep).Name;
        protected override string Action => Command.Back.ToString();
    }

    /// <summary>
    /// Applies to BackToRoot only; other commands leaving FacialVerificationIntroStep fall back to
    /// the defaults.
    /// </summary>
    public class FacialVerificationIntroFromPassportToDashboardTransition : SlideDownFadeInTransition
    {
        protected override string FromStepName => typeof(FacialVerificationIntroStep).Name;
        protected override string ToStepName => BaseDashboardActionableStep;
        protected override string Action => Command.BackToRoot.ToString();
    }
}
