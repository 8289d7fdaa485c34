using System.Diagnostics;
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
        public void GetIconPath_PointsIntoGuiDll()
        {
            Assert.Equal("pack://application:,,,/GUI;component/RESOURCE/Image/ico_warning.png",
                Singleton.Tools.GetIconPath(IconType.ICON_WARING));
        }

        [Fact]
        public void IsProcessExist_IgnoresItself_AndFindsAnother()
        {
            Assert.False(Singleton.Tools.IsProcessExist(Process.GetCurrentProcess().ProcessName));
            using (Process oSleep = Process.Start("sleep", "30"))
            {
                try
                {
                    Assert.True(Singleton.Tools.IsProcessExist("sleep"));
                }
                finally
                {
                    oSleep.Kill();
                }
            }
        }
    }
}
