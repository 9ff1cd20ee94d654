namespace pribeRel.Droid.Constants
{
    /// <summary>
    /// Constants of the Android assembly. Namespace is appended to the Java names given with [Register] to the app's
    /// interfaces, so that each registered name is unique to this assembly.
    /// </summary>
    public static class AssemblyConstants
    {
        /// <summary>
        /// With this suffix, IBindingContainer's Java name becomes
        /// "IBindingContainer_pribeRel_Droid".
        /// </summary>
        public const string Namespace = "_pribeRel_Droid";
    }
}
