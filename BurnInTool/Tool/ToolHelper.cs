/*
 * Helpers reached through the shared Singleton.Tools instance: dotted version comparison, icon
 * pack URIs, and a check for another running process of a given name. CompareVersion and
 * GetIconPath catch exceptions internally, log them through DebugView, and return a fallback value
 * instead of throwing. DebugView has an empty body and carries Conditional attributes, so calls to
 * it are dropped unless DEBUG or TRACE is defined.
 */
using System;
using System.Linq;
using System.Diagnostics;
using BurnInTool.ENUM;

namespace BurnInTool.Tool
{
    public class ToolHelper
    {
        // 去判斷兩字串，前方為版次，後方為要傳入更新的版次並回傳版次比對結果。版次格式為"X.X.X.X"
        public VerCompareResult CompareVersion(string strCurrentDeviceVersion , string strUpdateVersion)
        {
            string[] oCurrentDeviceVersionItem;
            string[] oUpdateVersionItem;

            // A null update version throws on Split and ends in EXCEPTION_ERROR via the catch
            // below.
            try
            {
                // Check whether Current Device Version is empty or not 
                if (String.IsNullOrEmpty(strCurrentDeviceVersion))
                {
                    DebugView("ErrorType: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.CURRENT_DEVICE_VERSION_EMPTY));
                    return VerCompareResult.CURRENT_DEVICE_VERSION_EMPTY;
                }
                oCurrentDeviceVersionItem = strCurrentDeviceVersion.Split('.');
                // An empty update string splits to one empty item, so against a one-item current
                // version it reaches parsing and returns CONTAINS_NON_NUMBERIC_CHARACTERS.
                oUpdateVersionItem = strUpdateVersion.Split('.');
                int nVersCnt = oCurrentDeviceVersionItem.Length;

                // Check whether both version strings have items and the same number of items
                if (!(nVersCnt > 0 && oUpdateVersionItem.Length > 0 && oCurrentDeviceVersionItem.Length == oUpdateVersionItem.Length))
                {
                    DebugView("ErrorType: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.FROMAT_ERROR));
                    return VerCompareResult.FROMAT_ERROR; //格式有誤
                }

                // 逐項去比較
                for (int i = 0; i < oCurrentDeviceVersionItem.Length && i < oUpdateVersionItem.Length; i++)
                {
                    int currentDeviceVerItemValue = -1;
                    int updateVerItemValue = -1;
                    // Check whether item contains non-numeric characters
                    if (!int.TryParse(oCurrentDeviceVersionItem[i], out currentDeviceVerItemValue))
                    {
                        DebugView("Result: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.CONTAINS_NON_NUMBERIC_CHARACTERS));
                        return VerCompareResult.CONTAINS_NON_NUMBERIC_CHARACTERS; //contains non-numeric characters
                    }
                    if (!int.TryParse(oUpdateVersionItem[i], out updateVerItemValue))
                    {
                        DebugView("Result: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.CONTAINS_NON_NUMBERIC_CHARACTERS));
                        return VerCompareResult.CONTAINS_NON_NUMBERIC_CHARACTERS; //contains non-numeric characters
                    }

                    // UPDATE_GRADE means the offered version is higher than the current one.
                    if (currentDeviceVerItemValue < updateVerItemValue)
                    {
                        DebugView("Result: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.UPDATE_GRADE));
                        return VerCompareResult.UPDATE_GRADE;
                    }
                    else if (currentDeviceVerItemValue > updateVerItemValue)
                    {
                        DebugView("Result: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.DOWN_GRADE));
                        return VerCompareResult.DOWN_GRADE;
                    }
                }
                // Reached only when every item pair is equal.
                DebugView("Result: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.SAME_VERSION));
                return VerCompareResult.SAME_VERSION;
            }
            catch (Exception e)
            {
                DebugView("Error: " + e.Message);
            }
            // Only the catch path gets here, since the try returns on every other path.
            DebugView("ErrorType: " + Enum.GetName(typeof(VerCompareResult), VerCompareResult.EXCEPTION_ERROR));
            return VerCompareResult.EXCEPTION_ERROR;
        }

        // 背景顯示進度狀態訊息
        [Conditional("DEBUG")]
        [Conditional("TRACE")]
        public void DebugView(string strDebug, params System.Object[] args)
        {
        }

        // 依照呼叫的圖片枚舉型態回傳該圖片在軟體內的位置
        public string GetIconPath(IconType iconType)
        {
            // This default is returned for any value outside the switch cases, such as an integer
            // cast to IconType.
            string strUrlFullPath = "pack://application:,,,/GUI;component/RESOURCE/Image/ico_info.png";
            try
            {
                switch (iconType)
                {
                    case IconType.ICON_INFO:
                        strUrlFullPath = "pack://application:,,,/GUI;component/RESOURCE/Image/ico_info.png";
                        break;
                    case IconType.ICON_WARING:
                        strUrlFullPath = "pack://application:,,,/GUI;component/RESOURCE/Image/ico_warning.png";
                        break;
                    case IconType.ICON_UPDATE_FAIL:
                        strUrlFullPath = "pack://application:,,,/GUI;component/RESOURCE/Image/ico_failed.png";
                        break;
                    case IconType.ICON_UPDATE_COMPLETE:
                        strUrlFullPath = "pack://application:,,,/GUI;component/RESOURCE/Image/ico_complete.png";
                        break;
                    case IconType.ICON_FW_UPDATE:
                        strUrlFullPath = "pack://application:,,,/GUI;component/RESOURCE/Image/ico_fw_upgrade.png";
                        break;
                }
            }
            catch (Exception e)
            {
                DebugView("Error: " + e.Message);
            }
            return strUrlFullPath;
        }

        // 判斷程式是否啟用
        public bool IsProcessExist(string ProcessName)
        {
            Process CurProcess = Process.GetCurrentProcess();
            Process[] prs = Process.GetProcessesByName(ProcessName);
            for (int i = 0; i < prs.Length; i++)
            {
                try
                {
                    // The current process is excluded by Id, so a lone running copy reports false;
                    // a match whose name contains Service is also ignored.
                    if (prs[i].Id != CurProcess.Id && !prs[i].ProcessName.Contains("Service"))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    // If reading a candidate's properties throws, the scan ends with false even if
                    // later entries would match.
                    return false;
                }
            }
            return false;
        }
    }
}
