namespace pribeRel.Services.Crypto.Contract
{
    /// <summary>
    /// Marks the requests that <see cref="ICryptoService"/> takes
    /// </summary>
    public interface ICryptoRequest
    {
    }
}
