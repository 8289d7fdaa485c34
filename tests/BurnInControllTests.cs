/*
 * Tests for BurnInControll's Init, run in a temporary working folder holding a verinfo.xml that
 * VerInfo builds. The three cases are one working tool next to a missing DLL, only missing DLLs,
 * and no verinfo.xml at all.
 */
using System;
using BurnInControll.Tool;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every class in the "WorkingFolder" collection changes the process-wide current directory,
    /// and xUnit does not run tests of one collection in parallel.
    /// </summary>
    [Collection("WorkingFolder")]
    public class BurnInControllTests
    {
        private static string VerInfo(params string[] strDllNames)
        {
            string strTools = "";
            foreach (string strName in strDllNames)
            {
                // Each tool is marked MainVersion with Duration 10, so the DLL name is the only
                // thing that differs between tools.
                strTools += "<BurnTool Name=\"" + strName + "\" Duration=\"10\" MainVersion=\"true\" />";
            }
            return "<FWUPdate><BurnInConfig version=\"1.2.3.4\">" + strTools + "</BurnInConfig></FWUPdate>";
        }

        [Fact]
        public void Init_ReadsPackageVersion_AndDropsToolWhoseDllIsMissing()
        {
            // The built FenveVio.dll exists, and Missing.dll does not exist in the folder the name
            // resolves to.
            using (new WorkingFolder(VerInfo(WorkingFolder.Built("FenveVio.dll"), "Missing.dll")))
            {
                BurnInControll.BurnInControll oControll = new BurnInControll.BurnInControll();

                Assert.True(oControll.Init());
                Assert.Equal("1.2.3.4", oControll.GetUpdateVersion());
                // The test expects a ConfigReader made after Init to list only the one tool whose
                // DLL exists.
                Assert.Single(new ConfigReader().GetUpdateConfig().UpdateList);
            }
        }

        [Fact]
        public void Init_ReturnsFalse_WhenNoToolIsLeft()
        {
            using (new WorkingFolder(VerInfo("Missing.dll")))
            {
                Assert.False(new BurnInControll.BurnInControll().Init());
            }
        }

        [Fact]
        public void Init_Throws_WithoutVerInfo()
        {
            using (new WorkingFolder(null))
            {
                // Without verinfo.xml Init must throw exactly System.Exception, because
                // Assert.Throws does not accept a derived type.
                Assert.Throws<Exception>(() => new BurnInControll.BurnInControll().Init());
            }
        }
    }
}
