/*
 * Transition priorities as explicit weights, from Security at 100 down to LostConnection at 5.
 */
namespace pribeRel.Presentation
{
    enum TransitionPriority
    {
        Security = 100,
        Authentication = 50,
        UserAction = 10,
        LostConnection = 5,
    }
}
