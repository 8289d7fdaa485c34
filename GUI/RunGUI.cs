/*
 * The GUI plug-in that GuiMethod loads from GUI.dll and creates as GUI.RunGUI. App hooks the two
 * request events after StartApplication returns, so the window is shown without blocking.
 */
using System;
using System.Windows;
using BurnInTool.Tool;
using GUIControll;

namespace GUI
{
    public class RunGUI : IGuiMethod
    {
        private GuiInfo oGuiInfo;
        private MainWindow oWindow;

        public OnBurnStartHandler OnBurnStartEvent { get; set; }
        public OnGetDeviceVersionHandler OnGetDeviceVersionEvent { get; set; }
        public OnGetPersentHandler OnGetPersentEvent { get; set; }

        public bool Init(GuiInfo oInfo)
        {
            oGuiInfo = oInfo;
            return true;
        }

        public bool StartApplication()
        {
            foreach (string strCulture in new string[] { "en-US", "zh-TW" })
            {
                Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary
                {
                    Source = new Uri("pack://application:,,,/GUI;component/Culture/" + strCulture + ".xaml")
                });
            }
            new CulturesHelper(Application.Current);

            oWindow = new MainWindow(this, oGuiInfo);
            oWindow.Show();
            return true;
        }

        public void SetPersent(int nPersent)
        {
            oWindow.Dispatcher.BeginInvoke(new Action(() => oWindow.pbProgress.Value = nPersent));
        }
    }
}
