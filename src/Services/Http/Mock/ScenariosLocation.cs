/*
 * Records which scenarios file answers one URL and method, and counts the requests it has served
 * since the last Setup.
 */
namespace pribeRel.Services.Http.Mock
{
    public class ScenariosLocation
    {
        public string Folder { get; }
        public string ScenarioFile { get; }

        /// <summary>
        /// GetResponse increments this before matching, and hit-count criteria compare against it.
        /// </summary>
        public int HitCount = 0;

        public ScenariosLocation(string folder, string scenarioFile)
        {
            Folder = folder;
            ScenarioFile = scenarioFile;
        }
    }
}
