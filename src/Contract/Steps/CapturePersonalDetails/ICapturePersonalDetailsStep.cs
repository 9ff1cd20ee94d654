/*
 * Step contract that adds a single OnNext handler to IStep.
 */
using pribeRel.Presentation.Contract;

namespace pribeRel.Contract.Steps.CapturePersonalDetails
{
    public interface ICapturePersonalDetailsStep : IStep
    {
        void OnNext();
    }
}
