/*
 * Tests for Singleton.Tools: CompareVersion's result for each kind of input, GetIconPath's pack
 * URIs against the resources actually built into GUI.dll, and IsProcessExist, which ignores the
 * calling process.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Resources;
using BurnInTool;
using BurnInTool.ENUM;
using Xunit;

namespace Tests
{
    public class ToolHelperTests
    {
        [Theory]
        [InlineData("1.0.0.1", "1.0.0.2", VerCompareResult.UPDATE_GRADE)]
        [InlineData("1.0.0.2", "1.0.0.2", VerCompareResult.SAME_VERSION)]
        [InlineData("1.0.1.0", "1.0.0.9", VerCompareResult.DOWN_GRADE)]
        [InlineData("", "1.0.0.2", VerCompareResult.CURRENT_DEVICE_VERSION_EMPTY)]
        [InlineData("1.0", "1.0.0", VerCompareResult.FROMAT_ERROR)]
        [InlineData("1.a", "1.0", VerCompareResult.CONTAINS_NON_NUMBERIC_CHARACTERS)]
        [InlineData("1.0", null, VerCompareResult.EXCEPTION_ERROR)]
        public void CompareVersion(string strCurrent, string strUpdate, VerCompareResult eExpected)
        {
            Assert.Equal(eExpected, Singleton.Tools.CompareVersion(strCurrent, strUpdate));
        }

        [Fact]
        public void GetIconPath_NamesAnImageInGuiDll()
        {
            Assert.Equal("pack://application:,,,/GUI;component/RESOURCE/Image/ico_warning.png",
                Singleton.Tools.GetIconPath(IconType.ICON_WARING));
            Assembly oGui = Assembly.LoadFrom(WorkingFolder.Built("GUI.dll"));
            // WPF compiles XAML resources into GUI.g.resources, with the keys stored in lower
            // case.
            using (ResourceReader oReader = new ResourceReader(oGui.GetManifestResourceStream("GUI.g.resources")))
            {
                string[] oNames = oReader.Cast<DictionaryEntry>().Select(e => (string)e.Key).ToArray();
                // Every IconType value must resolve to an image that exists in GUI.dll, not just
                // ICON_WARING.
                foreach (IconType eIcon in Enum.GetValues(typeof(IconType)))
                {
                    string strPath = Singleton.Tools.GetIconPath(eIcon);
                    Assert.StartsWith("pack://application:,,,/GUI;component/", strPath);
                    // The offset 10 is the length of "component/". The rest of the path is
                    // lower-cased to match the stored keys.
                    Assert.Contains(strPath.Substring(strPath.IndexOf("component/") + 10).ToLowerInvariant(), oNames);
                }
            }
        }

        [Fact]
        public void IsProcessExist_IgnoresItself_AndFindsAnother()
        {
            // The test process is running, yet IsProcessExist must report false for its own name.
            Assert.False(Singleton.Tools.IsProcessExist(Process.GetCurrentProcess().ProcessName));
            // This relies on a "sleep" executable being on the PATH.
            using (Process oSleep = Process.Start("sleep", "30"))
            {
                try
                {
                    Assert.True(Singleton.Tools.IsProcessExist("sleep"));
                }
                finally
                {
                    // Killing the process in finally stops the 30-second sleep from outliving a
                    // failed assertion.
                    oSleep.Kill();
                }
            }
        }
    }
}
