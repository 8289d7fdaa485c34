using System;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using FenveVio;

namespace BurnInControll.Tool
{
    public struct BurnInStruct
    {
        public string strUpdateVersion;
        public List<BurnToolInfo> UpdateList;       
    }
    
    public class ConfigReader
    {
        private BurnInStruct oBurnInStruct = new BurnInStruct();
        public BurnInStruct GetUpdateConfig()
        {
            oBurnInStruct = new BurnInStruct();

            XmlReaderSettings oSettings = new XmlReaderSettings();
            oSettings.IgnoreComments = true;
            oSettings.IgnoreProcessingInstructions = true;
            oSettings.IgnoreWhitespace = true;

            XmlDocument oXmldoc = new XmlDocument();          
            string strFile = "verinfo.xml";       
           
            if (!File.Exists(strFile))
            {
                 throw new Exception("Can't find Info.txt");        
            }

            using (XmlReader oReader = XmlReader.Create(strFile, oSettings))
            {
                oReader.MoveToContent();
                oXmldoc.Load(oReader);
                XmlNode oNode = oXmldoc.SelectSingleNode("FWUPdate");
               
                oBurnInStruct.strUpdateVersion = GetConfigVersion(oNode.SelectSingleNode("BurnInConfig"));
                oBurnInStruct.UpdateList = GetBurnToolInfo(oNode.SelectSingleNode("BurnInConfig"));
            }
            return oBurnInStruct;
        }

        private string GetConfigVersion(XmlNode ElementNode)
        {
            string strVersion = "";              
            try
            {                
                strVersion = ElementNode.Attributes["version"].Value;
            }
            catch (Exception)
            {
            }
            return strVersion;
        }

        private List<BurnToolInfo> GetBurnToolInfo(XmlNode ElementNode)
        {
            List<BurnToolInfo> ListInfo = new List<BurnToolInfo>();

            try
            {
                XmlNodeList ChildList = ElementNode.SelectNodes("BurnTool");
                foreach (XmlNode XmlToolInfo in ChildList)
                {
                    if (XmlToolInfo != null)
                    {
                        BurnToolInfo Info = new BurnToolInfo();

                        try
                        {
                            XmlAttribute DLLName = XmlToolInfo.Attributes["Name"];
                            if (DLLName != null)
                            {
                                Info.strDllName = DLLName.Value;
                            }

                            XmlAttribute attDuration = XmlToolInfo.Attributes["Duration"];
                            int nDuration = 0;
                            if (attDuration != null && int.TryParse(attDuration.Value, out nDuration))
                            {
                                Info.nDurationSec = nDuration;
                            }

                            XmlAttribute attSerialNumber = XmlToolInfo.Attributes["SerialNumber"];
                            if (attSerialNumber != null)
                            {
                                Info.strSerialNumber = attSerialNumber.Value;
                            }

                            XmlAttribute attSerialBurn = XmlToolInfo.Attributes["SerialBurn"];
                            bool bIsSerialBurn = false;
                            if (attSerialBurn != null && bool.TryParse(attSerialBurn.Value, out bIsSerialBurn))
                            {
                                Info.bIsSerialBurn = bIsSerialBurn;
                            }

                            XmlAttribute attVersionTool = XmlToolInfo.Attributes["MainVersion"];
                            bool bIsVersionTool = false;
                            if (attVersionTool != null && bool.TryParse(attVersionTool.Value, out bIsVersionTool))
                            {
                                Info.bIsVersionTool = bIsVersionTool;
                            }

                            XmlAttribute attNeedBurn = XmlToolInfo.Attributes["Burn"];
                            bool bIsNeedBurn = false;
                            if (attNeedBurn != null && bool.TryParse(attNeedBurn.Value, out bIsNeedBurn))
                            {
                                Info.bIsNeedBurn = bIsNeedBurn;
                            }

                            XmlAttribute attBurnExe = XmlToolInfo.Attributes["BurnExe"];
                            if (attBurnExe != null)
                            {
                                Info.strBurnExe = attBurnExe.Value;
                            }

                            XmlAttribute attBurnBin = XmlToolInfo.Attributes["BurnBin"];
                            if (attBurnBin != null)
                            {
                                Info.strBurnBin = attBurnBin.Value;
                            }

                            XmlAttribute attSerialExe = XmlToolInfo.Attributes["SerialExe"];
                            if (attSerialExe != null)
                            {
                                Info.strSerialExe = attSerialExe.Value;
                            }

                            XmlAttribute attSerialIni = XmlToolInfo.Attributes["SerialConfig"];
                            if (attSerialIni != null)
                            {
                                Info.strSerialConfig = attSerialIni.Value;
                            }

                            XmlAttribute attSourceFolder = XmlToolInfo.Attributes["SourceFolder"];
                            if (attSourceFolder != null)
                            {
                                Info.strBinSource = attSourceFolder.Value;
                            }

                        }
                        catch (Exception)
                        {
                        }

                        if (File.Exists(Info.strDllName))
                        {
                            ListInfo.Add(Info);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ListInfo;
        }
    }
}
