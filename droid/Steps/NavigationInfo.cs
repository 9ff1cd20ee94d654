/*
 * Read-only holder for an enter animation id, an exit animation id and a flag saying whether
 * navigation runs in reverse.
 */
namespace pribeRel.Droid.Steps
{
    public class NavigationInfo
    {
        public readonly int EnterAnimation;
        public readonly int ExitAnimation;
        public readonly bool IsReversing;

        public NavigationInfo(int enterAnim, int exitAnim, bool reversing)
        {
            this.EnterAnimation = enterAnim;
            this.ExitAnimation = exitAnim;
            this.IsReversing = reversing;
        }
    }
}
