/*
 * Describes a target environment by its type, URL and two certificate names, all fixed by the
 * constructor in readonly fields.
 */
namespace pribeRel.Application.Launcher.Contract
{
    public class Environment
    {
        public readonly EnvironmentType Type;
        public readonly string Url;
        public readonly string CertName;
        public readonly string RenewCertName;

        public Environment(EnvironmentType type, string url, string certName, string renewCertName)
        {
            Type        = type;
            Url         = url;
            CertName    = certName;
            RenewCertName = renewCertName;
        }
    }
}
