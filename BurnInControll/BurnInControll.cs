using System;
using System.Collections.Generic;
using FenveVio;

using BurnInControll.Tool;
using System.Threading;

namespace BurnInControll
{
    public delegate void OnGettingProgressPersentHandler(int nPersent);

    public class BurnInControll
    {
        public OnGettingProgressPersentHandler CallBackProgressbarPersent;        
        private ConfigReader oConfigReader = new ConfigReader();

        private double dProgressValue;
        private string strUpdateVersion;
        private List<BurnToolInfo> ListBurnToolInfo;
        private BurnInStruct oBurnInStruct;
        private Thread thProcessValueThread;
        private double m_dDenominator = 1;   //預設為1，避免 /Denominator 時基數為0而閃退
        private bool bIsFinished;

        public bool Init()
        {        
            oBurnInStruct = oConfigReader.GetUpdateConfig();
            if (oBurnInStruct.UpdateList != null && oBurnInStruct.UpdateList.Count <= 0)
            {
                return false;
            }

            strUpdateVersion = oBurnInStruct.strUpdateVersion;
            ListBurnToolInfo = oBurnInStruct.UpdateList;
            dProgressValue = 0;
            m_dDenominator = GetScaleDenominator();
            return true;
        }
       
        public int GetProgressValue()
        {           
            return ((int)dProgressValue < 100) ? (int)dProgressValue : 100;
        }

        public string GetDeviceVersion()
        {
            string strVersion = "";
            if (oBurnInStruct.UpdateList == null || oBurnInStruct.UpdateList.Count == 0)
            {
                return strVersion;
            }

            foreach (BurnToolInfo Info in oBurnInStruct.UpdateList)
            {
                System.Reflection.Assembly DLL = System.Reflection.Assembly.LoadFrom(Info.strDllName);
                IBurnMethod IBurn = (IBurnMethod)DLL.CreateInstance("FenveVio.BurnIn");

                if (Info.bIsVersionTool)
                {
                    IBurn.Init(Info);
                    strVersion = IBurn.GetVersion();
                    break;
                }
            }

            return strVersion;
        }       

        public string GetUpdateVersion()
        {
            string strVersion = "";
            if (oBurnInStruct.UpdateList == null || oBurnInStruct.UpdateList.Count == 0)
            {
                return strVersion;
            }

            strVersion = oBurnInStruct.strUpdateVersion;

            return strVersion;
        }       

        public bool BurnInStart()
        {
            dProgressValue = 0;
            if (oBurnInStruct.UpdateList == null || oBurnInStruct.UpdateList.Count == 0)
            {
                return false;
            }
 
            foreach (BurnToolInfo Info in oBurnInStruct.UpdateList)
            {
                System.Reflection.Assembly DLL = System.Reflection.Assembly.LoadFrom(Info.strDllName);
                IBurnMethod IBurn = (IBurnMethod)DLL.CreateInstance("FenveVio.BurnIn");
                BurnInState eInitState = BurnInState.UNKNOWN;

                eInitState = (BurnInState)IBurn.Init(Info);

                UpdateProcessBar(IBurn, Info);

                if (Info.bIsNeedBurn && eInitState != BurnInState.FAIL)
                {
                    eInitState = (BurnInState)IBurn.StartBurn();                    
                }

                if (Info.bIsSerialBurn && eInitState != BurnInState.FAIL)
                {
                    eInitState = (BurnInState)IBurn.BurnSerialNumber();
                }

                if (eInitState == BurnInState.SUCCESS)
                {
                    bIsFinished = true;                   
                }
                else
                {
                    bIsFinished = false;
                    break;
                }
                Thread.Sleep(50);
            }         

            if (thProcessValueThread != null && thProcessValueThread.IsAlive)
            {
                thProcessValueThread.Abort();
            }

            return bIsFinished;
        }

        private void UpdateProcessBar(IBurnMethod IBurn, BurnToolInfo Info)
        {
            if (thProcessValueThread != null && thProcessValueThread.IsAlive)
            {
                thProcessValueThread.Abort();
            }

            bIsFinished = false;
            thProcessValueThread = new Thread(() => {              
                double dPersent = 0;
                while (!bIsFinished)
                {                
                    dProgressValue += (IBurn.nProcessPersent - dPersent) * Info.nDurationSec / (m_dDenominator);
                    if (dPersent != IBurn.nProcessPersent)
                    {
                        OnGettingProgressPersentHandler callback = CallBackProgressbarPersent;
                        if (callback != null)
                        {
                            callback(GetProgressValue());
                        }
                    }                    
                    dPersent = IBurn.nProcessPersent;
                    Thread.Sleep(50);
                }
            });
            thProcessValueThread.SetApartmentState(ApartmentState.STA);            
            thProcessValueThread.Start();
        }

        private double GetScaleDenominator()
        {
            if (oBurnInStruct.UpdateList == null || oBurnInStruct.UpdateList.Count == 0)
            {
                return 1; //not calculate scale
            }
 
            double dDenominator = 0;
            foreach (BurnToolInfo Info in oBurnInStruct.UpdateList)
            {                
               dDenominator += Info.nDurationSec;               
            }

            return (dDenominator > 0) ? dDenominator : 1;
        }
    }
}
