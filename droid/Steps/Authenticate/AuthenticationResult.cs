namespace pribeRel.Droid.Steps.Authenticate
{
    /// <summary>
    /// Values are explicit, so reordering members never renumbers them.
    /// </summary>
    public enum AuthenticationResult
    {
        Failed = 0, // e.g., fingerprint did not match
        Success = 1,
        Error = 2,  // e.g.., no fingerprints available
        Cancelled = 3, 
    }
}
