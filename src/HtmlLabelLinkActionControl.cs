using pribeRel.Presentation.Contract.Controls;

/// <summary>
/// Base for html labels that handle their own links; each subclass decides what a pressed url does.
/// </summary>
public abstract class HtmlLabelLinkActionControl : HTMLLabelControl
{
    protected HtmlLabelLinkActionControl(string label, string description, string locatorId) 
        : base(label, description, locatorId)
    { }

    /// <summary>
    /// Called when a link is pressed in the html label control. 
    /// </summary>
    /// <param name="url">Url selected</param>
    public abstract void HandleLink(string url);
}
