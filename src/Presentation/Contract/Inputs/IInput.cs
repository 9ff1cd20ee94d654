/*
 * Input control carrying constraints, metadata and a validation state. It can be validated with or
 * without a first-responder flag, set from a string, and reset.
 */
using System.Collections.Generic;
using pribeRel.Presentation.Contract.Constraints;
using pribeRel.Presentation.Contract.Controls;

namespace pribeRel.Presentation.Contract.Inputs
{
    public interface IInput : IControl
    {
        IEnumerable<IConstraint> Constraints { get; }
        InputMetaData MetaData { get; }
        bool IsValid(bool firstResponder);
        bool IsValid();
        void FromString(string value);
        InputValidationState ValidationState { get; }
        void ResetValue();
    }
}
