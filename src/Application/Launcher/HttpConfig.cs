/*
 * Gathers the HTTP client settings: the base URL from the environment, the name and version from
 * application metadata, and both transport certificates, which are loaded in the constructor.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Services.Http.Contract;

namespace pribeRel.Application.Launcher
{
	public class HttpConfig : IHttpConfig
	{
		public string ApplicationName { get; }
		public string ApplicationVersion { get; }
		public X509Certificate2 ExpiringTransportCertificate { get; }
		public X509Certificate2 RenewedTransportCertificate { get; }
		public string BaseUrl { get; }

		public HttpConfig(IApplicationMetaData appMetaData, Contract.Environment environment)
		{
			BaseUrl = environment.Url;
			ApplicationName = appMetaData.Name;
			ApplicationVersion = appMetaData.Version;
			// The expiring certificate is required, so a failure to load it throws out of the
			// constructor. The renewed one is optional and stays null when its resource is absent.
			ExpiringTransportCertificate = CertificateUtil.GetTransportCertificate(environment.CertName);
			RenewedTransportCertificate = CertificateUtil.GetTransportCertificate(environment.RenewCertName, optional: true);
		}
	}
}
