using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Renreza.MenuSelector.Tests
{
    /// <summary>
    /// Temporary folders for the tests: the history's folder, set before the history is first read, and the current
    /// folder that holds the Menu.xml that the program reads.
    /// </summary>
    internal static class TestFolder
    {
        public static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;

        public static readonly string PrivateKeyFile = Path.Combine(Output, "privatekey.xml");

        public static readonly string History = Create();

        /// <summary>
        /// Field initializers run first, so History exists here. The variable must be set before
        /// MyMenuItemXml is first used, and the assert uses it at once to check that its file lies
        /// under History.
        /// </summary>
        static TestFolder()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", History);
            Assert.StartsWith(History, MyMenuItemXml.FileName);
        }

        public static string Create()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Makes a new folder holding a copy of the shipped Menu.xml, and makes it the current folder.
        /// </summary>
        public static string Enter()
        {
            string folder = Create();
            File.Copy(Path.Combine(Output, "Menu.xml"), Path.Combine(folder, "Menu.xml"));
            // The current folder is process-wide, which is why the assembly runs its tests one at
            // a time.
            Environment.CurrentDirectory = folder;
            return folder;
        }

        /// <summary>
        /// Runs a start of the program in a new application domain, with its own history read from historyFolder,
        /// and returns what the start left as its "result".
        /// </summary>
        public static object InNewStart(string historyFolder, CrossAppDomainDelegate start)
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", historyFolder);
            // The new domain starts with fresh statics, so it reads its history again, from
            // historyFolder. The environment variable is process-wide, so the domain sees it.
            AppDomain domain = AppDomain.CreateDomain("start", null, AppDomain.CurrentDomain.SetupInformation);

            try
            {
                domain.DoCallBack(start);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", History);
            }
        }
    }
}
