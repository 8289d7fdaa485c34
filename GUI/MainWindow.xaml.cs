/*
 * The updater's window. Its pages are the CurrentPage values: NO_DEVICE_PAGE or UPDATE_INFO_PAGE
 * from the version comparison, CONFIRMATION_PAGE, BURN_IN_PAGE and FINAL_RESULT_PAGE. Versions and
 * the burn come from App through the plug-in's two request events.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using BurnInTool;
using BurnInTool.ENUM;
using GUIControll;

namespace GUI
{
    public partial class MainWindow : Window
    {
        private RunGUI oRunGUI;
        private GuiInfo oGuiInfo;
        private CurrentPage eCurrentPage = CurrentPage.None;
        private int nRetryCount = 0;

        public MainWindow(RunGUI oGui, GuiInfo oInfo)
        {
            InitializeComponent();
            oRunGUI = oGui;
            oGuiInfo = oInfo;
            runUpdateVersion.Text = oGuiInfo.strUpdateVersion;
            ShowHelpLinks();
            ShowVersionPage(oGuiInfo.strDeviceVersion);
        }

        // 顯示頁面: 圖示、文化資源檔中的訊息與該頁的按鈕
        private void ShowPage(CurrentPage ePage, IconType eIcon, string strMessageKey)
        {
            eCurrentPage = ePage;
            imgIcon.Source = new BitmapImage(new Uri(Singleton.Tools.GetIconPath(eIcon)));
            txtMessage.SetResourceReference(TextBlock.TextProperty, strMessageKey);
            txtVersion.Visibility = GetVisibility(ePage == CurrentPage.UPDATE_INFO_PAGE || ePage == CurrentPage.FINAL_RESULT_PAGE);
            pbProgress.Visibility = GetVisibility(ePage == CurrentPage.BURN_IN_PAGE);
            btnRetry.Visibility = GetVisibility(ePage == CurrentPage.NO_DEVICE_PAGE);
            btnUpdate.Visibility = GetVisibility(ePage == CurrentPage.UPDATE_INFO_PAGE);
            btnStart.Visibility = GetVisibility(ePage == CurrentPage.CONFIRMATION_PAGE);
            btnCancel.Visibility = GetVisibility(ePage == CurrentPage.CONFIRMATION_PAGE);
            btnClose.Visibility = GetVisibility(ePage == CurrentPage.FINAL_RESULT_PAGE);
        }

        private Visibility GetVisibility(bool bIsVisible)
        {
            return bIsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        private void ShowVersionPage(string strDeviceVersion)
        {
            runDeviceVersion.Text = strDeviceVersion;
            VerCompareResult eResult = Singleton.Tools.CompareVersion(strDeviceVersion, oGuiInfo.strUpdateVersion);

            if (eResult == VerCompareResult.CURRENT_DEVICE_VERSION_EMPTY)
            {
                ShowPage(CurrentPage.NO_DEVICE_PAGE, IconType.ICON_WARING, eResult.ToString());
                return;
            }

            IconType eIcon = IconType.ICON_WARING;
            if (eResult == VerCompareResult.UPDATE_GRADE)
            {
                eIcon = IconType.ICON_FW_UPDATE;
            }
            else if (eResult == VerCompareResult.SAME_VERSION || eResult == VerCompareResult.DOWN_GRADE)
            {
                eIcon = IconType.ICON_INFO;
            }
            ShowPage(CurrentPage.UPDATE_INFO_PAGE, eIcon, eResult.ToString());
        }

        // 透過事件向App重新偵測裝置並取得版次
        private string GetDeviceVersion()
        {
            string strVersion = "";
            if (oRunGUI.OnGetDeviceVersionEvent != null)
            {
                oRunGUI.OnGetDeviceVersionEvent(ref strVersion);
            }
            return strVersion;
        }

        private void StartBurn()
        {
            pbProgress.Value = 0;
            ShowPage(CurrentPage.BURN_IN_PAGE, IconType.ICON_FW_UPDATE, "Burning");

            Thread thBurn = new Thread(() =>
            {
                bool bIsSuccess = false;
                if (oRunGUI.OnBurnStartEvent != null)
                {
                    oRunGUI.OnBurnStartEvent(ref bIsSuccess);
                }
                Dispatcher.BeginInvoke(new Action(() => FinishBurn(bIsSuccess)));
            });
            thBurn.IsBackground = true;
            thBurn.Start();
        }

        private void FinishBurn(bool bIsSuccess)
        {
            // 自動模式下失敗時重試
            if (!bIsSuccess && oGuiInfo.AutoModeInfo.bIsAutoMode && nRetryCount < oGuiInfo.AutoModeInfo.nRetryTimes)
            {
                nRetryCount++;
                StartBurn();
                return;
            }

            Singleton.eBurnInResult = bIsSuccess ? BurnInResult.BURN_IN_SUCCESS : BurnInResult.BURN_IN_FAIL;
            runDeviceVersion.Text = GetDeviceVersion();
            ShowPage(CurrentPage.FINAL_RESULT_PAGE, bIsSuccess ? IconType.ICON_UPDATE_COMPLETE : IconType.ICON_UPDATE_FAIL, Singleton.eBurnInResult.ToString());
        }

        // 每個網址取目前文化的連結，沒有時取en-US
        private void ShowHelpLinks()
        {
            foreach (WebUrl oWebUrl in oGuiInfo.UrlList)
            {
                UrlInfo oUrlInfo = oWebUrl.ListInfo.Find(o => string.Equals(o.strCulture, oGuiInfo.strCulture, StringComparison.InvariantCultureIgnoreCase));
                if (string.IsNullOrEmpty(oUrlInfo.strUrl))
                {
                    oUrlInfo = oWebUrl.ListInfo.Find(o => string.Equals(o.strCulture, "en-US", StringComparison.InvariantCultureIgnoreCase));
                }
                if (string.IsNullOrEmpty(oUrlInfo.strUrl))
                {
                    continue;
                }

                Hyperlink oLink = new Hyperlink(new Run(oWebUrl.WebType.ToString()));
                oLink.NavigateUri = new Uri(oUrlInfo.strUrl);
                oLink.RequestNavigate += (sender, e) => Process.Start(e.Uri.AbsoluteUri);
                pnlLinks.Children.Add(new TextBlock(oLink));
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // 自動模式: 有裝置時不經確認直接燒錄
            if (oGuiInfo.AutoModeInfo.bIsAutoMode && eCurrentPage == CurrentPage.UPDATE_INFO_PAGE)
            {
                StartBurn();
            }
        }

        private void Retry_Click(object sender, RoutedEventArgs e)
        {
            ShowVersionPage(GetDeviceVersion());
        }

        private void Update_Click(object sender, RoutedEventArgs e)
        {
            ShowPage(CurrentPage.CONFIRMATION_PAGE, IconType.ICON_WARING, "Confirmation");
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            StartBurn();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            ShowVersionPage(runDeviceVersion.Text);
        }

        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
