/*
 * Represents the identity strength levels as singleton objects rather than an enum. Each subclass
 * has one lazily created instance, exposed through the static properties on the base class, so
 * callers compare levels by reference. Each level carries an HTML description, an account-screen
 * variant, a locator identifier used in control ids, and a display name from ToString.
 */
namespace pribeRel.Presentation.Contract.Steps.Dashboard
{
	using System;

	public abstract class IdentityProofingInformation
	{
		/// <summary>
		/// Each access returns the same object, so == and != between levels act as identity checks.
		/// </summary>
		public static IdentityProofingInformation Basic => BasicIdentityStrength.Instance;
		public static IdentityProofingInformation Standard => StandardIdentityStrength.Instance;
		public static IdentityProofingInformation Strong => StrongIdentityStrength.Instance;
		public static IdentityProofingInformation Unknown => UnknownIdentityStrength.Instance;
		public static IdentityProofingInformation Locked => LockedIdentityInformation.Instance;

		public abstract string Description { get; }
		/// <summary>
		/// Defaults to Description; of the levels here, only Basic supplies a different text.
		/// </summary>
		public virtual string AccountDescription => Description;
		public abstract string LocatorIdentifier { get; }
	}

	public class BasicIdentityStrength : IdentityProofingInformation
	{
		/// <summary>
		/// A Lazy&lt;T&gt; built this way creates the instance once, on first access, even when
		/// several threads reach it.
		/// </summary>
		private static Lazy<BasicIdentityStrength> instance =
			new Lazy<BasicIdentityStrength>(() => new BasicIdentityStrength());

		/// <summary>
		/// Contains an HTML line break, so it must be shown by a control that renders HTML.
		/// </summary>
		public override string Description => "Your identity is not strong enough.<br/>" +
											  "Verify any two documents.";

		public override string AccountDescription => "Your identity is not strong enough.<br/>" +
													 "Go back and verify any two documents.";

		public override string LocatorIdentifier => "basic";

		public static BasicIdentityStrength Instance => instance.Value;

		/// <summary>
		/// The private constructor leaves Instance as the only way to obtain this level.
		/// </summary>
		private BasicIdentityStrength() { }

		public override string ToString()
		{
			// Strips "IdentityStrength" from the type name, so BasicIdentityStrength gives
			// "Basic"; DashboardViewModel shows this name in the strength message.
			return GetType().Name.Replace("IdentityStrength", "");
		}
	}

	public class StandardIdentityStrength : IdentityProofingInformation
	{
		private static readonly Lazy<StandardIdentityStrength> instance =
			new Lazy<StandardIdentityStrength>(() => new StandardIdentityStrength());

		/// <summary>
		/// Embeds an HTML anchor, so the text needs an HTML-capable label.
		/// </summary>
		public override string Description => "Your identity is now strong enough to login. " +
										  "<a href='https://www.priberel.gov.au/supportedservices'>" +
											"Where can I login?</a>";

		public override string LocatorIdentifier => "standard";

		public static StandardIdentityStrength Instance => instance.Value;


		private StandardIdentityStrength() { }

		public override string ToString()
		{
			return GetType().Name.Replace("IdentityStrength", "");
		}
	}

	public class StrongIdentityStrength : IdentityProofingInformation
	{
        private const string IdentityCompleteMessage = "";

		private static readonly Lazy<StrongIdentityStrength> instance =
			new Lazy<StrongIdentityStrength>(() => new StrongIdentityStrength());

		public override string Description =>
			 "Your identity is now strong enough to login." +
			"<br/>" +
			"<a href='https://www.priberel.gov.au/supportedservices'>" +
			"Where can I login?</a>";

		public override string LocatorIdentifier => "strong";

		public static StrongIdentityStrength Instance => instance.Value;

		
		private StrongIdentityStrength() { }

		public override string ToString()
		{
			return GetType().Name.Replace("IdentityStrength", "");
		}
	}

    public class UnknownIdentityStrength : IdentityProofingInformation
    {
        private static readonly Lazy<UnknownIdentityStrength> instance =
            new Lazy<UnknownIdentityStrength>(() => new UnknownIdentityStrength());

        public override string Description => "";
        public override string LocatorIdentifier => "unknown";

        public static UnknownIdentityStrength Instance => instance.Value;

        private UnknownIdentityStrength()
        {
        }

        public override string ToString()
        {
            return GetType().Name.Replace("IdentityStrength", "");
        }
    }

    public class LockedIdentityInformation : IdentityProofingInformation
    {
        private static readonly Lazy<LockedIdentityInformation> instance =
            new Lazy<LockedIdentityInformation>(() => new LockedIdentityInformation());

        public override string Description => "";
        public override string LocatorIdentifier => "locked";

        public static LockedIdentityInformation Instance => instance.Value;

        private LockedIdentityInformation()
        {
        }

        /// <summary>
        /// Returns a literal because the type name ends in IdentityInformation, which the Replace
        /// used by the other levels would leave intact as "LockedIdentityInformation".
        /// </summary>
        public override string ToString()
        {
            return "Locked";
        }
    }
}
