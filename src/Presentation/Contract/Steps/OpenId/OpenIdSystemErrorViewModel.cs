/*
 * Fixed warning alert for OpenID login failures with a constant title, description and error code.
 * Its "Try again" button, with locator "tryagain", runs the affirmative action.
 */
using pribeRel.Presentation.Contract.Steps.Alerts;
using System;

namespace pribeRel.Presentation.Contract.Steps.OpenId
{
    public class OpenIdSystemErrorViewModel : AlertViewModel
    {
        public override AlertIconType IconType => AlertIconType.Warning;
        private const string OkTitle = "Try again";
        private const string TitleValue = "Something went wrong";
        private const string DescriptionValue = "Try again to login to pribeRel. If the issue persists, try again later.";
        private const string ErrorCode = "AUT000002 (500)";

        /// <summary>
        /// The arguments follow the base order: title, code, action, button text, locator suffix,
        /// description. OCRResultViewModel uses the same order.
        /// </summary>
        public OpenIdSystemErrorViewModel(INavigationMediator navigationMediator, Action affirmative) :
            base(
                navigationMediator,
                OpenIdSystemErrorViewModel.TitleValue,
                OpenIdSystemErrorViewModel.ErrorCode,
                affirmative,
                OpenIdSystemErrorViewModel.OkTitle,
                "tryagain",
                OpenIdSystemErrorViewModel.DescriptionValue)
        { }


    }
}
