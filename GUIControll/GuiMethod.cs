using System;
using System.Reflection;

namespace GUIControll
{
    public class GuiMethod
    {
        private GuiInfo CurrentGuiInfo;
        private GuiInfoReader oGuiReader = new GuiInfoReader();
        // 反射出的組件
        private Assembly asmb;

         IGuiMethod IGui = null;

        public bool InitGuiInfo(GuiInfo Info)
        {
            try
            {
                CurrentGuiInfo = oGuiReader.GetGUIConfig();
                
                if (string.IsNullOrWhiteSpace(CurrentGuiInfo.strGuiDllName))
                 {
                     throw (new Exception("Can't find DLL"));
                 }

                 Info.strGuiDllName = CurrentGuiInfo.strGuiDllName;
                 Info.strUpdateVersion = CurrentGuiInfo.strUpdateVersion;
                 Info.UrlList = CurrentGuiInfo.UrlList;
                 Info.AutoModeInfo = CurrentGuiInfo.AutoModeInfo;
                
                 asmb = Assembly.LoadFrom(Info.strGuiDllName);
                 IGui = (IGuiMethod)asmb.CreateInstance("GUI.RunGUI");
                IGui.Init(Info);
                return true;
            }
            catch (System.Exception)
            {
            }            
            return false;
        }

        public bool StartGui()
        {
            try
            {
                IGui.StartApplication();
                return true;
            }
            catch (System.Exception)
            {                
            }
            return false;
           
        }

        public bool SendProgressPersent(int nPersent)
        {
            try
            {
                IGui.SetPersent(nPersent);
                return true;
            }
            catch (System.Exception)
            {                
            }
            return false;
        }
        public IGuiMethod GetBurnObj()
        {
            return IGui;
        }

        public void SetOnRedectEvent()
        {
        }



    }
}
