/*
 * Starts the updater, keeps it to one instance, closes the recording app, compares the device's
 * firmware version with the package's and, unless run with "-s1" while already current, opens the
 * GUI. The GUI drives the rest through two events that App handles: one asks for the device
 * version and the other starts the burn. Singleton.oBurnInControll does the device work, and its
 * progress callback is passed on to Singleton.oGUIControll. Application_Exit detaches the GUI
 * events.
 */
using BurnInTool.Properties;
using System;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace BurnInTool
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Kept in a field so the named mutex stays alive, and keeps blocking other instances, for
        /// the whole life of the app.
        /// </summary>
        Mutex appMutex;
        string[] arguments;

        private void AppStart(object sender, StartupEventArgs e)
        {
            // Set only by "-s1" as the first argument, and used only to exit quietly when the
            // versions already match.
            bool bIsBurnSuccess = false;
            arguments = Environment.GetCommandLineArgs();

            if (arguments.Length > 1 && arguments[1] == "-s1")
            {
                bIsBurnSuccess = true;
            }

            bool createdNew;
            // The "Global\\" prefix makes the name machine-wide across sessions; createdNew is
            // false when another process already holds it.
            appMutex = new System.Threading.Mutex(true, "Global\\DorteRo_FW_Update_Tool", out createdNew);

            if (!createdNew)
            {
                appMutex.Close();
                Application.Current.Shutdown();
                return;
            }

            bool bIsClosed = false;
            bool bIsShutdown = false;
            int RetryTimes = 0;
            // Runs at most three rounds. Each round kills the first matching process, waits 2 s,
            // then checks up to three times 1 s apart, so startup can block for up to 15 s.
            while (!bIsClosed)
            {
                System.Diagnostics.Process[] prcs =
                    System.Diagnostics.Process.GetProcessesByName("RECentral 4");

                if (prcs.Length > 0) //如果有同名的进程正在运行
                {
                    prcs[0].Kill();
                    Thread.Sleep(2000);

                    for (int i = 0; i < 3; i++)
                    {
                        prcs = System.Diagnostics.Process.GetProcessesByName("RECentral 4");

                        if (prcs.Length == 0)
                        {
                            bIsClosed = true;
                            bIsShutdown = true;
                            break;
                        }
                        else
                        {
                            Thread.Sleep(1000);
                        }
                    }
                }
                else
                {
                    // No matching process is running, so there is nothing to close and the update
                    // may go ahead.
                    bIsClosed = true;
                    bIsShutdown = true;
                }

                RetryTimes++;

                if (RetryTimes >= 3)
                {
                    bIsClosed = true;
                }
            }

            // This is still false only when a matching process survived all three rounds.
            if (!bIsShutdown)
            {
                MessageBox.Show("WARNING: Find RECentral 4 Application is running!\nPlease close RECentral Application first, then exectue this upgrade tool again.");
                Application.Current.Shutdown();
                return;
            }

            try
            {
                Singleton.oBurnInControll.Init();
                //取得UI上顯示的當前USB device version
                Singleton.strCurrentDeviceVersion = Singleton.oBurnInControll.GetDeviceVersion();
                Singleton.strUpdateDeviceVersion = Singleton.oBurnInControll.GetUpdateVersion();
                // An exact string comparison. With equal versions and no "-s1", the GUI still
                // opens so the user can decide.
                if (Singleton.strCurrentDeviceVersion == Singleton.strUpdateDeviceVersion)
                {
                    if (bIsBurnSuccess)
                    {
                        appMutex.Close();
                        Application.Current.Shutdown();
                        return;
                    }
                }

                // Attached before the GUI starts so that progress from BurnInStart reaches the
                // window.
                Singleton.oBurnInControll.CallBackProgressbarPersent += new BurnInControll.OnGettingProgressPersentHandler(SendProgressPersent);

                //偵測到USB device，傳UI上需要顯示的Info
                GUIControll.GuiInfo info;

                info = new GUIControll.GuiInfo();
                info.strDeviceVersion = Singleton.strCurrentDeviceVersion;
                info.strUpdateVersion = Singleton.strUpdateDeviceVersion;
                info.strCulture = CultureInfo.CurrentCulture.IetfLanguageTag;

                if (Singleton.oGUIControll != null)
                {
                    Singleton.oGUIControll.InitGuiInfo(info);

                    if (!Singleton.oGUIControll.StartGui())
                    {
                        Application.Current.Shutdown();
                    }

                    GUIControll.IGuiMethod objGetMethod = Singleton.oGUIControll.GetBurnObj();
                    // Hooks the GUI's event requests. The matching handlers are removed in
                    // Application_Exit.
                    objGetMethod.OnGetDeviceVersionEvent += new GUIControll.OnGetDeviceVersionHandler(RequestToGetVersion);
                    objGetMethod.OnBurnStartEvent += new GUIControll.OnBurnStartHandler(RequestToBurn);

                }
            }
            catch (Exception)
            {
                // Any failure in device setup or GUI setup closes the app without a message.
                Application.Current.Shutdown();
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {

            if (Singleton.oGUIControll != null)
            {
                GUIControll.IGuiMethod objGetMethod = Singleton.oGUIControll.GetBurnObj();

                if (objGetMethod != null)
                {
                    // Removing a new delegate works because delegates with the same target and
                    // method compare equal.
                    objGetMethod.OnGetDeviceVersionEvent -= new GUIControll.OnGetDeviceVersionHandler(RequestToGetVersion);
                    objGetMethod.OnBurnStartEvent -= new GUIControll.OnBurnStartHandler(RequestToBurn);
                }
            }
        }

        private void RequestToGetVersion(ref string strVersion)
        {
            // The GUI reads the version back through the ref parameter once the event returns.
            strVersion = Singleton.oBurnInControll.GetDeviceVersion();
        }
        private void RequestToBurn(ref bool bIsSuccess)
        {
            // Runs the burn synchronously on the thread that raised the event and reports the
            // result through the ref flag.
            bIsSuccess = Singleton.oBurnInControll.BurnInStart();

        }
        private void SendProgressPersent(int Persent)
        {
            Singleton.oGUIControll.SendProgressPersent(Persent);
        }

    }
}
