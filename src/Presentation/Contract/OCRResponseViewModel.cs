/*
 * Base for screens that show a recognition result. It holds the result lists, an exception or
 * result code, and abstract controls that derived classes supply.
 */
using pribeRel.Presentation.Contract.Controls;
using pribeRel.Presentation.Contract.Steps.HelpOverlay;
using pribeRel.Presentation.Contract.Steps.OCR;
using System;
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract
{
    public abstract class OCRResponseViewModel : ApplicationViewModelBase
    {
        public HelpOverlayModel[] Pages { get; set; }
        public List<DocData> DocData { get; set; }

        public List<CardData> CardData { get; set; }

        public List<CardData> AsfCheck { get; set; }

        
        public abstract ResourceImageControl DocumentImage { get; }

        public Exception Error { get; set; }

        /// <summary>
        /// Nullable, so that having no code yet is distinct from every code value. HasResultCode
        /// tests HasValue.
        /// </summary>
        public OCRErrorCode? ResultCode { get; set; }

        /// <summary>
        /// True as soon as CardData is assigned, even to an empty list. DocData and AsfCheck do not
        /// count toward it.
        /// </summary>
        public bool HasResult => CardData != null;
        public bool HasResultCode => ResultCode.HasValue;
        public bool HasException => Error != null;

        public abstract LabelControl NameLabel { get; }

        public abstract LabelControl DescriptionLabel { get; }

        public abstract IconButtonControl BackButton { get; }
        public abstract LabelControl DocumentTitleLabel { get; }

        public abstract LabelledButtonControl ScanButton { get; }
        public abstract LabelledButtonControl EnterManuallyButton { get; }

        protected OCRResponseViewModel(INavigationMediator navigationMediator) : base(navigationMediator) { }

        /// <summary>
        /// Clears the results, error and code, so all three Has flags then read false. Pages and
        /// AsfCheck keep their values.
        /// </summary>
        public override void Reset()
        {
            DocData = null;
            CardData = null;
            Error = null;
            ResultCode = null;
        }
    }
}
