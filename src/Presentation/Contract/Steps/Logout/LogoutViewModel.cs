/*
 * Builds the logout alert screen by choosing a title and description from the logout reason and
 * passing them, with the login callback and "Login" texts, to AlertViewModel.
 */
using pribeRel.Business.Contract.Common.Session;
using pribeRel.Presentation.Contract.Steps.Alerts;

namespace pribeRel.Presentation.Contract.Steps.Logout
{
    public class LogoutViewModel : AlertViewModel
    {
        private const string ActivityExpiredErrorTitle = "Session expired";

        private const string ActivityExpiredErrorDescription = "Your session has expired due to inactivity.";

        private const string SessionExpiredErrorTitle = "Security logout";

        private const string SessionExpiredErrorDescription = @"For security purposes, we have logged you out of pribeRel.<br/><br/>Login to continue using pribeRel.";

        /// <summary>
        /// Only MaximumTimeoutReached produces the security-logout wording. Every other reason gets
        /// the inactivity wording. The security description contains &lt;br/&gt; markup.
        /// </summary>
        public LogoutViewModel(INavigationMediator navigationMediator, System.Action onlogin,LogoutReason logoutReason)
            : base(navigationMediator,logoutReason== LogoutReason.MaximumTimeoutReached? SessionExpiredErrorTitle : ActivityExpiredErrorTitle, onlogin, "Login", "login",
                logoutReason== LogoutReason.MaximumTimeoutReached ? SessionExpiredErrorDescription : ActivityExpiredErrorDescription)
        {
        }
    }
}
