/*
 * Two-value marker for whether a navigation scope has started or completed.
 */
namespace pribeRel.Presentation
{
    enum NavigationScopeState
    {
        Started,
        Complete
    }
}
