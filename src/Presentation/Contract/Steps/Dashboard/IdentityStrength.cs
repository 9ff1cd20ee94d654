/*
 * Abstract strength level whose four named levels are static properties, each returning the
 * Instance member of a matching class. Subclasses supply the next-steps, description and locator
 * text.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
    public abstract class IdentityStrength
    {
        /// <summary>
        /// Protected, so only subclasses can construct a level.
        /// </summary>
        protected IdentityStrength()
        {
        }

        public abstract string NextSteps { get; }
        public abstract string Description { get; }
        public abstract string LocatorIdentifier { get; }

        public static IdentityStrength Basic => BasicIdentityStrength.Instance;

        public static IdentityStrength Standard => StandardIdentityStrength.Instance;

        public static IdentityStrength Strong => StrongIdentityStrength.Instance;

        public static IdentityStrength Unknown => UnknownIdentityStrength.Instance;

        /// <summary>
        /// Falls back to Description unless a subclass overrides it.
        /// </summary>
        public virtual string AccountDescription => Description;
    }
}
