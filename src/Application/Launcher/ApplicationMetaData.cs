/*
 * Settable application details that Launcher fills by mapping IApplicationInfo, then registers as
 * IApplicationMetaData.
 */
using pribeRel.Business.Contract.Common.Application;

namespace pribeRel.Application.Launcher
{
	public class ApplicationMetaData : IApplicationMetaData
	{
		public string Name { get; set; }
		public string Version { get; set; }
		public string BuildDate { get; set; }
		public string FilesDirectory { get; set; }
	}
}
