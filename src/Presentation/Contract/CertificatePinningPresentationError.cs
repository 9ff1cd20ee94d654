/*
 * Error that carries a caller-supplied code and follow-up step, together with a fixed title and a
 * fixed description that embeds an HTML line-break tag.
 */
using System;

namespace pribeRel.Presentation.Contract
{
    public class CertificatePinningPresentationError : PresentationErrorWithAction
    {
        public CertificatePinningPresentationError(string errorCode, Func<IStep> action)
            : base(errorCode, UpdateLibTitle, UpdateLibDescription,  action)
        { }

        private const string UpdateLibTitle = "Update your app";
        private const string UpdateLibDescription = "A newer version is available.<br/>You must update now.";
    }
}
