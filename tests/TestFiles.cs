/*
 * Turns text into temporary files so that each test reads its own copy of the example data.
 * Example reads a file deployed beside the test binaries, and Write stores text in a new temp file
 * and returns its path. PermissionProvider combines Write with the schema from the same directory.
 */
using System;
using System.IO;
using com.mivenia.framework.authorization.permission.provider;

namespace com.mivenia.framework.authorization.tests
{
    public static class TestFiles
    {
        /// <summary>
        /// The tests use the example's files as their data.
        /// </summary>
        public static string Example(string name)
        {
            return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, name));
        }

        public static string Write(string xml)
        {
            // GetTempFileName creates a new empty file with a unique name, so separate calls never
            // share a path.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        public static XmlPermissionProvider PermissionProvider(string xml)
        {
            XmlPermissionProvider provider = new XmlPermissionProvider();
            provider.PermissionFilename = Write(xml);
            provider.PermissionSchema = Path.Combine(AppContext.BaseDirectory, "permissions.xsd");
            return provider;
        }
    }
}
