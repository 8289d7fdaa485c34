using System;
using System.IO;

namespace Tests
{
    // A new temp folder made the working folder for one test, with the verinfo.xml it is given.
    public sealed class WorkingFolder : IDisposable
    {
        private readonly string strOldFolder = Environment.CurrentDirectory;
        public readonly string strPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public WorkingFolder(string strVerInfo)
        {
            Directory.CreateDirectory(strPath);
            Environment.CurrentDirectory = strPath;
            if (strVerInfo != null)
            {
                File.WriteAllText("verinfo.xml", strVerInfo);
            }
        }

        // A file that the test build puts beside the tests.
        public static string Built(string strName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strName);
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = strOldFolder;
            Directory.Delete(strPath, true);
        }
    }
}
