/*
 * Result screen shown after a document scan. Each constructor picks a view model from
 * OCRViewModelFactory for one outcome: an error code, a result code for a named document type, an
 * exception, or no results. Every variant dismisses through OnDismissAsync, which navigates the
 * state back.
 */
using System;
using pribeRel.Business.Contract.Common;
using pribeRel.Presentation.Contract;
using pribeRel.Presentation.Contract.Inputs;
using pribeRel.Presentation.Contract.Steps;
using pribeRel.Presentation.Contract.Steps.Alerts;
using pribeRel.Presentation.Contract.Steps.OCR;
using pribeRel.Presentation.States;
using EnsureThat;

namespace pribeRel.Presentation.Steps
{
    public class OCRResultStep : Contract.Steps.Alerts.AlertStep, IOCRResultStep
    {
        public BaseState State { get; }
        
        public OCRResultStep(BaseState state, INavigationMediator navigationMediator, OCRErrorCode errorCode)
        {
            State = state;
            StepViewModel = OCRViewModelFactory.GetErrorViewModel(this, navigationMediator, errorCode);
        }
        
        public OCRResultStep(BaseState state, INavigationMediator navigationMediator, string resultCode, string documentType)
        {
            State = state;
            StepViewModel = OCRViewModelFactory.GetStatusCodeViewModel(this, navigationMediator, resultCode, documentType);
        }
        public OCRResultStep(BaseState state, INavigationMediator navigationMediator, Exception error)
        {
            // Any non-null exception maps to the CryptoException error view; beyond the null
            // check, the exception's content is not used.
            EnsureArg.IsNotNull(error);
            State = state;
            StepViewModel = OCRViewModelFactory.GetErrorViewModel(this, navigationMediator, OCRErrorCode.CryptoException);
        }

        public OCRResultStep(BaseState state, INavigationMediator navigationMediator)
        {
            State = state;
            // EmptyResults.ToString() gives the enum member name, "EmptyResults", which is shown
            // as the code.
            StepViewModel = OCRViewModelFactory.GetEmptyViewModel(this, navigationMediator, OCRErrorCode.EmptyResults.ToString());
        }
        
        public void OnDismissAsync()
        {
            State.NavigateBack();
        }
    }
}
