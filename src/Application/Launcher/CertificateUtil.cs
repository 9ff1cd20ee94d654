/*
 * Loads an X.509 transport certificate embedded as a manifest resource in the executing assembly.
 * A missing resource throws APP000001, or returns null when the caller marks it optional.
 * Unreadable bytes throw APP000002 wrapping the cause, and a certificate with an empty public key
 * string throws APP000003.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace pribeRel.Application.Launcher
{
	public class CertificateUtil
	{
		public static X509Certificate2 GetTransportCertificate(string fileName, bool optional = false)
		{
			var assembly = Assembly.GetExecutingAssembly();
			// Resource names are the fixed prefix plus the file name, e.g. "cert_efix.crt"
			// resolves to "Application.Launcher.Certificates.cert_efix.crt".
			string resourceName = _resourceNamespace + fileName;

			X509Certificate2 certificate = null;
			using (var stream = assembly.GetManifestResourceStream(resourceName))
			{
				if (stream == null && !optional)
				{
					throw new ApplicationException(ApplicationExceptionCode.APP000001);
				}
				// If a certificate file was not found but is flagged as optional then return null 
				if (stream == null & optional)
				{
					return null;
				}
				var memoryStream = new MemoryStream();
				try
				{
					stream.CopyTo(memoryStream);
					// The resource stream is copied into memory first because the certificate is
					// built from a byte array.
					certificate = new X509Certificate2(memoryStream.ToArray());
				}
				catch (Exception ex) when (ex is CryptographicException || ex is ArgumentException)
				{
					throw new ApplicationException(ApplicationExceptionCode.APP000002, ex);
				}
				finally
				{
					memoryStream.Dispose();
				}
			}
			// Belt n braces check
			if (string.IsNullOrEmpty(certificate.GetPublicKeyString()))
			{
				throw new ApplicationException(ApplicationExceptionCode.APP000003);
			}
			return certificate;
		}

		private static readonly string _resourceNamespace = "Application.Launcher.Certificates.";
	}
}
