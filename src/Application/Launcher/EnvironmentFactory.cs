/*
 * Resolves an EnvironmentType to a backend base URL plus the resource names of its current and
 * renewed transport certificates. Fixed environments come from a static map built once. Mock
 * builds a new MockEnvironment on each call, using the Efix URL and certificates and carrying the
 * test case and flags.
 */
using System.Collections.Generic;
using pribeRel.Application.Launcher.Contract;

namespace pribeRel.Application.Launcher
{
    public static class EnvironmentFactory
    {
        public static Contract.Environment GetEnvironmentDetails(EnvironmentType type)
        {
            // Passes a null test case, so calling this overload with Mock throws from
            // MockEnvironment's argument check; use it only for mapped types.
            return GetEnvironmentDetails(type, null);
        }

        public static Contract.Environment GetEnvironmentDetails(EnvironmentType type, string testcaseId, bool enableBiometrics = false, bool fastForwardToDashboard = false)
        {
            if (type == EnvironmentType.Mock)
            {
                return new MockEnvironment(EnvironmentType.Mock,
                                            "https://efix.identity.example/",
                                            "cert_efix.crt",
                                            "cert_renewed_efix.crt",
                                            testcaseId,
                                            enableBiometrics,
                                            fastForwardToDashboard);
            }

            // A type absent from the map throws KeyNotFoundException.
            return EnvironmentMap[type];
        }

        /// <summary>
        /// The Pentest expiring certificate name ends in .cer rather than .crt, and it must match
        /// its embedded resource name exactly.
        /// </summary>
        public static Dictionary<EnvironmentType, Contract.Environment> EnvironmentMap =
            new Dictionary<EnvironmentType, Contract.Environment>
            {
                {EnvironmentType.Efix, new Contract.Environment(EnvironmentType.Efix, "https://efix.identity.example/", "cert_efix.crt", "cert_renewed_efix.crt")},
                {EnvironmentType.FTI, new Contract.Environment(EnvironmentType.FTI, "https://fti.identity.example/", "cert_fti.crt", "cert_renewed_fti.crt")},
                {EnvironmentType.UCTC, new Contract.Environment(EnvironmentType.UCTC, "https://uctc.identity.example/", "cert_uctc.crt", "cert_renewed_uctc.crt")},
                {EnvironmentType.Pentest, new Contract.Environment(EnvironmentType.Pentest, "https://pentest.identity.example/", "cert_pen.cer", "cert_renewed_pen.crt")},
                {EnvironmentType.Production, new Contract.Environment(EnvironmentType.Production, "https://identity.example/", "cert_prod.crt","cert_renewed_prod.crt")}
            };
    }

    /// <summary>
    /// Adds the test case to load and the biometrics and fast-forward flags to an environment; the
    /// test case id must not be blank.
    /// </summary>
    public class MockEnvironment : Contract.Environment
    {
        public readonly string TestcaseId;
        public readonly bool EnableBiometrics;
        public readonly bool FastForwardToDashboard;

        public MockEnvironment(EnvironmentType type,
                               string url,
                               string certName,
                               string renewCertName,
                               string testcaseId, bool enableBiometrics = false, bool fastForwardToDashboard = false) : base(type, url, certName, renewCertName)
        {
            EnsureThat.EnsureArg.IsNotNullOrWhiteSpace(testcaseId);
            TestcaseId = testcaseId;
            EnableBiometrics = enableBiometrics;
            FastForwardToDashboard = fastForwardToDashboard;
        }
    }
}
