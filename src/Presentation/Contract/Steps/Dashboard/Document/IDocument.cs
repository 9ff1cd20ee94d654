/*
 * Dashboard document entry: title, description and type-code labels, a navigation image, a
 * locator, and a settable StartDocument action.
 */
using System;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Steps.Dashboard.Document
{
    public interface IDocument
    {
        LabelControl TitleLabel { get; }
        LabelControl DescriptionLabel { get; }
        LabelControl TypeCodeLabel { get; }
        string NavigationImage { get; }
        Action StartDocument { get; set; }
        string LocatorIdentifier { get; }
    }
}
