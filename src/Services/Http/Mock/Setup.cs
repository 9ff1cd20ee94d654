/*
 * Holds a test case's setup JSON: account and credential values, certificate and crash settings,
 * and log overrides. It is deserialised by MockProcessor.Setup, which reads the certificate flag,
 * log level, log-sensitive flag and crash identifiers from it and returns the whole object to the
 * caller. The log settings are stored as raw strings and exposed as typed properties with
 * defaults.
 */
using pribeRel.Services.Log.Contract;
using Newtonsoft.Json;

namespace pribeRel.Services.Http.Mock
{
    public class Setup
    {
        public Setup()
        {
            // Prepop is true unless the JSON sets it.
            Prepop = true;
        }
        [JsonProperty("registered")]
        public bool Registered { get; set; }

        [JsonProperty("poiId")]
        public string PoiId { get; set; }

        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("dateOfBirth")]
        public string DateOfBirth { get; set; }

        [JsonProperty("emailAddress")]
        public string EmailAddress { get; set; }

        [JsonProperty("password")]
        public string UserPassword { get; set; }

        [JsonProperty("credentialToken")]
        public string CredentialToken { get; set; }

        [JsonProperty("deviceAddress")]
        public string DeviceAddress { get; set; }

        [JsonProperty("useBiometrics")]
        public bool UseBiometrics { get; set; }

        [JsonProperty("ipLevel")] public string IPLevel { get; set; }

        /// <summary>
        /// These fields are kept as text so a blank value can mean "not set" and fall back to the
        /// defaults below.
        /// </summary>
        [JsonProperty("logLevel")] private string _logLevel { get; set; }
        [JsonProperty("logSensitive")] private string _logSensitive { get; set; }

        [JsonProperty("identityId")]
        public string IdentityId { get; set; }

        /// <summary>
        /// Overrides log level in current log config if set and restart Logger
        /// </summary>
        [JsonIgnore]
        public LogLevel LogLevel
        {
            get
            {
                // Blank means Verbose. Parsing ignores case, and an unknown name throws
                // NotSupportedException.
                if (string.IsNullOrWhiteSpace(_logLevel))
                    return Log.Contract.LogLevel.Verbose;
                if (!System.Enum.TryParse(_logLevel, true, out LogLevel logLevel))
                    throw new System.NotSupportedException($"Can't parse LogLevel {_logLevel}");
                return logLevel;
            }
            set => _logLevel = value.ToString();
        }

        /// <summary>
        /// Overrides logSensitive in current log config if set and restart Logger
        /// </summary>
        [JsonIgnore]
        public bool LogSensitive
        {
            get
            {
                // Blank means true. Convert.ToBoolean accepts only "true" or "false" in any case,
                // and anything else throws FormatException.
                if (string.IsNullOrWhiteSpace(_logSensitive))
                    return true;
                return System.Convert.ToBoolean(_logSensitive);
            }
            set => _logSensitive = value.ToString();
        }

        /// <summary>
        /// If true, server uses a cert that we don't trust
        /// </summary>
        [JsonProperty("transportCertificateInvalid")]
        public bool TransportCertificateInvalid { get; set; }

        /// <summary>
        /// A comma-separated list of identifiers; MockProcessor.Setup creates one crash log for
        /// each.
        /// </summary>
        [JsonProperty("crashIdentifiers")]
        public string CrashIdentifiers { get; set; }

        #region Signing Certificate Mock Configurations
        [JsonProperty("p12")]
        public string P12 { get; set; }

        [JsonProperty("p12Password")]
        public string P12Password { get; set; }

        [JsonProperty("credentialId")]
        public string CredentialId { get; set; }

        [JsonProperty("credentialQualifier")]
        public string CredentialQualifier { get; set; }

        [JsonProperty("p10")]
        public string P10 { get; set; }

        [JsonProperty("prepop")]
        public bool Prepop { get; set; }

        [JsonProperty("correlationId")]
        public string CorrelationId { get; set; }

        [JsonProperty("sessionTimeoutSeconds")]
        public long SessionTimeoutSeconds { get; set; }
        #endregion

        #region An earlier version's data
        /// <summary>
        /// The version of the app that kept the data (none: data kept before versions were recorded)
        /// </summary>
        [JsonProperty("applicationVersion")]
        public string ApplicationVersion { get; set; }

        [JsonProperty("access2014Credential")]
        public string Access2014Credential { get; set; }

        [JsonProperty("access2014CredentialExpiry")]
        public string Access2014CredentialExpiry { get; set; }

        [JsonProperty("access2014RefreshCredential")]
        public string Access2014RefreshCredential { get; set; }
        #endregion
    }
}
