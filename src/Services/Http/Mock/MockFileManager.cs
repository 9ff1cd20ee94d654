/*
 * Reads test-scenario files that are embedded as manifest resources under one fixed namespace.
 * Path separators in a file name become dots, so "case1/scenarios.json" maps to the resource
 * "pribeRel.Services.Http.Mock.TestScenarios.case1.scenarios.json". The first dotted segment after
 * that namespace names a test case. Other methods list the test cases with their info text, read
 * the selected case number, and load a whole folder at once, as MockProcessor does for the default
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace pribeRel.Services.Http.Mock
{
    public class MockFileManager
    {
        private const string _resourceNamespace = "pribeRel.Services.Http.Mock.TestScenarios.";

        /// <summary>
        /// If the resource is missing, GetManifestResourceStream returns null and the StreamReader
        /// constructor throws. Callers that can't be sure the file exists check IsFilePresent
        /// first.
        /// </summary>
        public string GetFileContents(string fileName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourcePath = _resourceNamespace + fileName.Replace('/', '.').Replace('\\', '.');
            string content = null;
            using (var resource = assembly.GetManifestResourceStream(resourcePath))
            using (var reader = new StreamReader(resource))
                content = reader.ReadToEnd();

            return content;
        }

        public bool IsFilePresent(string fileName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourcePath = _resourceNamespace + fileName.Replace('/', '.').Replace('\\', '.');
            using (var resource = assembly.GetManifestResourceStream(resourcePath))
            {
                if (resource == null) return false;
            }

            return true;
        }

        /// <summary>
        /// The key is the first segment after the namespace, so
        /// "…TestScenarios.login.scenarios.json" gives "login". The reserved names currentTestCase
        /// and default are skipped, and each case's value is the text of "&lt;case&gt;.info.txt",
        /// which must exist or the read throws. The SortedDictionary returns the cases ordered by
        /// name.
        /// </summary>
        public IDictionary<string, string> GetTestCases()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var testCases = new SortedDictionary<string, string>();
            var names = assembly.GetManifestResourceNames();
            foreach (var name in names)
            {
                if (name.StartsWith(_resourceNamespace, StringComparison.InvariantCulture))
                {
                    var testCase = name.Replace(_resourceNamespace, "").Split('.').First();
                    if (!testCases.ContainsKey(testCase) && testCase != "currentTestCase" && testCase != "default")
                    {
                        testCases.Add(testCase, GetTestCaseInfo(testCase));
                    }
                }
            }
            return testCases;
        }

        private string GetTestCaseInfo(string testcaseName)
        {
            return GetFileContents($"{testcaseName}.info.txt");
        }

        /// <summary>
        /// Any failure, such as a missing resource or text that is not an integer, yields 0.
        /// </summary>
        public int GetSelectedTestCase()
        {
            try
            {
                return Convert.ToInt32(GetFileContents("currentTestCase.txt"));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Keys are the resource names with the folder prefix removed, so with folder "default" the
        /// resource "…TestScenarios.default.configuration.json" is stored as "configuration.json".
        /// That form matches the dot-normalised lookup in MockProcessor.GetContent.
        /// </summary>
        public IDictionary<string, string> GetFilesAndContent(string folder)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var resourceNamespace = _resourceNamespace + folder + ".";
            var files = new SortedDictionary<string, string>();
            var names = assembly.GetManifestResourceNames();
            foreach (var name in names)
            {
                if (name.StartsWith(resourceNamespace, StringComparison.InvariantCulture))
                {
                    string content;
                    using (var resource = assembly.GetManifestResourceStream(name))
                    using (var reader = new StreamReader(resource))
                        content = reader.ReadToEnd();
                    var filename = name.Replace(resourceNamespace, "");
                    files.Add(filename, content);
                }
            }
            return files;
        }
    }
}
