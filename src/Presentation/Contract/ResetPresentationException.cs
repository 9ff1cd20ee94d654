/*
 * Maps error codes that call for a reset to user-facing presentation errors. Create first looks
 * the code up in a fixed table of known codes. If the code is not in the table, it builds a new
 * error whose wording depends on whether the code matches MGI009.
 */
using pribeRel.Business.Contract;
using System;
using System.Collections.Generic;
namespace pribeRel.Presentation.Contract
{
    public static class ResetPresentationErrorCreator
    {
        /// <summary>
        /// A code found in the table returns the shared table instance, and baseException is not
        /// attached to it. A null errorCode throws from Dictionary.TryGetValue.
        /// </summary>
        public static PresentationError Create(string errorCode, Exception baseException)
        {
            // An unknown code equal to MGI009's name gets the start-over wording. Any other
            // unknown code gets the authentication-failed wording with a help link.
            return PresentationErrorsMap.TryGetValue(errorCode, out PresentationError pe) ? pe : new PresentationError(errorCode, errorCode == BusinessExceptionCode.MGI009.ToString() ? "Something went wrong" : "Authentication failed", errorCode == BusinessExceptionCode.MGI009.ToString() ? "Unfortunately we will need you to start over." : "We are unable to verify your identity at this time.<br><br><a href='https://www.identity-help.example/help'>Visit help</a> to find out more.", baseException);
        }


        #region Presentation exception factory

        /// <summary>
        /// Keys repeat each entry's own code. These entries carry no base exception.
        /// </summary>
        static readonly Dictionary<string, PresentationError> PresentationErrorsMap = new Dictionary<string, PresentationError> {
            {"STO000004", new PresentationError("STO000004", "Something went wrong", "Unfortunately we will need you to start over.")},
            {"CLR000003", new PresentationError("CLR000003", "Something went wrong", "Unfortunately we will need you to start over.")},
            {"CLR000006", new PresentationError("CLR000006", "Something went wrong", "Unfortunately we will need you to start over.")},
            {"CLR000004", new PresentationError("CLR000004", "Something went wrong", "pribeRel could not setup your identity at this time.<br><br>We need to reset your app, try again.<br><br>If you receive this message again report it at <a href='https://www.identity-help.example/feedback'>https://www.identity-help.example/feedback</a>.")},
            {"CRT000001", new PresentationError("CRT000001", "Something went wrong", "We need to reset your app, try again.<br><br>If you receive this message again report it at <a href='https://www.identity-help.example/feedback'>https://www.identity-help.example/feedback</a>.")}
        };

        #endregion Presentation exception factory
    }
}
