/*
 * Tests for reading the GUI settings from verinfo.xml: the DLL name, auto mode and retry count,
 * and the help links grouped by type and culture. A second test checks that InitGuiInfo refuses a
 * config whose GuiInfo has no Name.
 */
using System.Linq;
using GUIControll;
using Xunit;

namespace Tests
{
    [Collection("WorkingFolder")]
    public class GuiControllTests
    {
        [Fact]
        public void GetGUIConfig_ReadsDllModeAndHelpLinks()
        {
            // The "Forum" type is expected to map to WebUrlType.OTHER. The final FAQ Url has no
            // Info with a value, and the expected list of four types leaves it out. The zh-TW Info
            // without a value is also expected to be dropped.
            string strVerInfo = "<FWUPdate><BurnInConfig version=\"1.0\" />"
                + "<GuiInfo Name=\"GUI.dll\" AutoMode=\"true\" RetryTimes=\"2\" /><UrlInfo>"
                + "<Url type=\"FAQ\"><Info Culture=\"en-US\" value=\"https://faq\" /><Info Culture=\"zh-TW\" /></Url>"
                + "<Url type=\"HomePage\"><Info Culture=\"en-US\" value=\"https://home\" /></Url>"
                + "<Url type=\"CustomService\"><Info Culture=\"en-US\" value=\"https://service\" /></Url>"
                + "<Url type=\"Forum\"><Info Culture=\"en-US\" value=\"https://forum\" /></Url>"
                + "<Url type=\"FAQ\"><Info Culture=\"en-US\" /></Url>"
                + "</UrlInfo></FWUPdate>";
            using (new WorkingFolder(strVerInfo))
            {
                GuiInfo oInfo = new GuiInfoReader().GetGUIConfig();

                Assert.Equal("GUI.dll", oInfo.strGuiDllName);
                Assert.True(oInfo.AutoModeInfo.bIsAutoMode);
                Assert.Equal(2, oInfo.AutoModeInfo.nRetryTimes);
                Assert.Equal(new[] { WebUrlType.FAQ, WebUrlType.HOMEPAGE, WebUrlType.CUSTOMSERVICE, WebUrlType.OTHER },
                    oInfo.UrlList.Select(Web => Web.WebType).ToArray());
                // Only the en-US entry of the first FAQ is expected to remain, because the zh-TW
                // one has no value.
                UrlInfo oFaq = Assert.Single(oInfo.UrlList[0].ListInfo);
                Assert.Equal("https://faq", oFaq.strUrl);
            }
        }

        [Fact]
        public void InitGuiInfo_ReturnsFalse_WithoutGuiDllName()
        {
            // GuiInfo has AutoMode but no Name attribute, so no GUI DLL can be named.
            using (new WorkingFolder("<FWUPdate><BurnInConfig version=\"1.0\" /><GuiInfo AutoMode=\"false\" /></FWUPdate>"))
            {
                Assert.False(new GuiMethod().InitGuiInfo(new GuiInfo()));
            }
        }
    }
}
