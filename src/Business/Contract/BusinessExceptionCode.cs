/*
 * Names the business failures the app can raise. BusinessException takes a member's name as its
 * code and the member's Description text as its message, which GetDescription reads by reflection.
 * Renaming a member therefore changes the code string, while editing a description changes only
 * the message.
 */
using System.ComponentModel;

namespace pribeRel.Business.Contract
{
    /// <summary>
    /// A member without a Description attribute still works, because GetDescription then falls back
    /// to the member name and the message equals the code.
    /// </summary>
    public enum BusinessExceptionCode
    {
        /// <summary>
        /// For example, new BusinessException(BusinessExceptionCode.LNK000001) carries the code
        /// "LNK000001" and the message "The link to the next step of the process was not found."
        /// </summary>
        [Description("The link to the next step of the process was not found.")]
        LNK000001,

        [Description("The process is not in a state that allows this action.")]
        STA000001,

        [Description("The request timed out.")]
        SYS000003,

        [Description("The new email address is the same as the current one.")]
        EML000001,

        [Description("The task did not return a link to check its status.")]
        CheckStatusLinkNotFound,

        [Description("The credential token does not carry a credential id.")]
        CredentialResponseInvalidCredentialId,

        [Description("The entity is not valid for this action.")]
        EntityNotValid,

        [Description("The event queue cannot be requested without an identity and a registered device.")]
        InvalidEventQueueRequest,

        [Description("The linking process failed.")]
        LinkProcessFailed,

        [Description("The OpenID server did not authorise the credential.")]
        OpenIdNotAuthorised,

        [Description("The OpenID response is not valid.")]
        OpenIdResponseInvalid,

        [Description("A password has already been set.")]
        PasswordAlreadySet,

        [Description("The task ended in an error.")]
        TaskResponseModelError,

        [Description("The task failed.")]
        TaskResponseModelFail,

        [Description("The task timed out.")]
        Timeout,

        [Description("The credential could not be registered.")]
        UnableToRegisterCredential,

        [Description("The token could not be validated.")]
        ValidationFailed,

        [Description("No password has been set to check against.")]
        VerifyPasswordNoResult,

        [Description("The identity could not be bound to this device.")]
        BindingFailed,

        [Description("A call was made while another call was in progress.")]
        CallInsideCall,

        [Description("The email address could not be verified.")]
        EmailVerificationFailed,

        [Description("The maximum number of email verification attempts has been reached.")]
        EmailVerificationMaxAttempts,

        [Description("An event handler raised an exception.")]
        EventHandlerException,

        [Description("An event handler failed to handle the event.")]
        EventHandlerFailed,

        [Description("The integrity check of the app failed.")]
        IntegrityFailed,

        [Description("The environment of the app is no longer valid.")]
        InvalidatedEnvironment,

        [Description("The app needs to start over.")]
        MGI009,

        [Description("The process failed.")]
        ProcessFailed,

        /// <summary>
        /// The shown lookups, ToString and GetField, go by member name and not by numeric value.
        /// </summary>
        [Description("The device was rolled back to an earlier state.")]
        RolledDevice
    }
}
