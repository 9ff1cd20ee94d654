namespace pribeRel.Presentation.Contract.Steps
{
    public enum StepSectionLabelLayout
    {
        Horizontal,
        Vertical,
    }
}
