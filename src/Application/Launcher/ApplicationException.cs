/*
 * Defines the coded exception raised when loading transport certificates fails; each
 * ApplicationExceptionCode supplies both the exception's code string and, through GetDescription,
 * its readable text.
 */
using pribeRel.Core.Exceptions;

namespace pribeRel.Application.Launcher
{
	public class ApplicationException : CodedException
	{
		public ApplicationException(ApplicationExceptionCode code, System.Exception innerException = null)
			: base(code.ToString(), "", code.GetDescription(), innerException)
		{
		}
	}

	public enum ApplicationExceptionCode
	{
		APP000001,
		APP000002,
		APP000003
	}

	public static class Extensions
	{
		/// <summary>
		/// Maps each of the three codes to a fixed sentence; any other value cast to the enum falls
		/// through to the generic default text.
		/// </summary>
		public static string GetDescription(this ApplicationExceptionCode code)
		{
			switch (code)
			{
				case ApplicationExceptionCode.APP000001:
					return "Certificate not found";
				case ApplicationExceptionCode.APP000002:
					return "Certificate could not be loaded";
				case ApplicationExceptionCode.APP000003:
					return "Certificate missing public key information";
				default:
					return "Unknown Application Exception";
			}
		}
	}
}
