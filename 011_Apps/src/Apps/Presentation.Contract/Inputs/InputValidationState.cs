namespace pribeRel.Presentation.Contract.Inputs
{
    public enum ValidationState
    {
        Invalid,
        NotValidated,
        Valid,
    }
}
