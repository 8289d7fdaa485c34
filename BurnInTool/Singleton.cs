/*
 * Holds session-wide static state: a temp folder path under the system temp directory, one shared
 * helper and two control instances built at type initialization, two version strings starting
 * empty, and a burn-in result starting unknown.
 */
using System.IO;
using BurnInTool.Tool;
using GUIControll;
using BurnInTool.ENUM;

namespace BurnInTool
{
    public class Singleton
    {
        public Singleton()
        {
        }

        // 工具類型別
        public static string strTempFolderPath = Path.GetTempPath() + "\\BurnInTool";
        public static ToolHelper Tools = new ToolHelper();
        public static BurnInControll.BurnInControll oBurnInControll = new BurnInControll.BurnInControll();
        public static GuiMethod oGUIControll = new GuiMethod();
        public static string strCurrentDeviceVersion = "";
        public static string strUpdateDeviceVersion = "";
        public static BurnInResult eBurnInResult = BurnInResult.BURN_IN_UNKNOWN;
    }
}
