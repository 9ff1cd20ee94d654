/*
 * Maps each HttpExceptionCodes value to a fixed English description through an extension method on
 * the enum.
 */
namespace pribeRel.Services.Http.Contract
{
    public static class Extensions
    {
        public static string GetDescription(this HttpExceptionCodes code)
        {
            switch (code)
            {
                case HttpExceptionCodes.NWK000001:
                    return $"Communication error occurred with no internet";
                case HttpExceptionCodes.NWK000002:
                    return $"Missing date header";
                case HttpExceptionCodes.NWK000003:
                    return $"Communication error occurred with an active connection";
                case HttpExceptionCodes.CER000001:
                    return $"Certificate pinning failed"; 
                // Any value outside the four named members, such as an integer cast to the enum,
                // gets this generic text.
                default:
                    return $"Service: Unknown exception code";
            }
        }
    }
}
