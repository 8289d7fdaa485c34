using System;
using System.Collections.Generic;
using System.Xml;

namespace GUIControll
{
    /// <summary>
    /// GUIモード時に使用するControllerクラス
    /// </summary>
    public class GuiInfoReader
    {
        // 情報を保存
        private GuiInfo oGuiInfo;

        /// <summary>
        /// 取得設定檔
        /// </summary>
        /// <returns></returns>
        public GuiInfo GetGUIConfig()
        {
            oGuiInfo = new GuiInfo();

            // Create an XmlReader
            XmlReaderSettings inputSettings = new XmlReaderSettings();
            inputSettings.IgnoreComments = true;
            inputSettings.IgnoreProcessingInstructions = true;
            inputSettings.IgnoreWhitespace = true;

            XmlDocument readDoc = new XmlDocument();
            string FileName = "verinfo.xml";

            // 设定文件名称 & 直接读取XML的情报
            if (!System.IO.File.Exists(FileName))
            {
                throw new Exception("Can't find Info.txt");
            }

            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(FileName, inputSettings))
            {
                reader.MoveToContent();
                readDoc.Load(reader);

                System.Xml.XmlNode ConfigNode = readDoc.SelectSingleNode("FWUPdate");
                oGuiInfo.strUpdateVersion = GetConfigVersion(ConfigNode.SelectSingleNode("BurnInConfig"));
                oGuiInfo.strGuiDllName = GetGuiDllName(ConfigNode.SelectSingleNode("GuiInfo"));
                oGuiInfo.AutoModeInfo = GetModeInfo(ConfigNode.SelectSingleNode("GuiInfo"));
                oGuiInfo.UrlList =  GetUrlList(ConfigNode.SelectSingleNode("UrlInfo"));
            }
            return oGuiInfo;
        }


        /// <summary>
        /// 取得设定档版本
        /// </summary>
        /// <param name="ElementNode"></param>
        /// <returns></returns>
        private string GetConfigVersion(System.Xml.XmlNode ElementNode)
        {
            string strVersion = "";

            System.Xml.XmlAttribute attr = ElementNode.Attributes["version"];

            if (attr != null)
            {
                strVersion = attr.Value;
            }
            return strVersion;
        }

        private string GetGuiDllName(System.Xml.XmlNode ElementNode)
        {
            string strDllName = "";
            System.Xml.XmlAttribute attr = ElementNode.Attributes["Name"];

            if (attr != null)
            {
                strDllName = attr.Value;
            }
            return strDllName;
        }

        private GuiAutoModeInfo GetModeInfo(System.Xml.XmlNode ElementNode)
        {
            GuiAutoModeInfo Info = new GuiAutoModeInfo();

            bool bIsAuto = false; // Default is false
            System.Xml.XmlAttribute AutoModeAttr = ElementNode.Attributes["AutoMode"];
            if (AutoModeAttr != null)
            {
                bIsAuto = Convert.ToBoolean(AutoModeAttr.Value);
            }
            Info.bIsAutoMode = bIsAuto;
            

            int nRetryTimes = 0; // Default is 0
            System.Xml.XmlAttribute RetryTimeAttr = ElementNode.Attributes["RetryTimes"];
            if (RetryTimeAttr != null)
            {
                nRetryTimes= Convert.ToInt32(RetryTimeAttr.Value);
            }
            Info.nRetryTimes = nRetryTimes;          

            return Info;
        }

        //宣告結構為UrlInfo裡面放置Url和地區資訊
        private List<WebUrl> GetUrlList(System.Xml.XmlNode ElementNode)
        {
            List<WebUrl> UrlList = new List<WebUrl>();
            try
            {            
                System.Xml.XmlNodeList WebNodeList = ElementNode.SelectNodes("Url");
                foreach (System.Xml.XmlNode WebList in WebNodeList)
                {
                    WebUrl Web = new WebUrl();

                    System.Xml.XmlAttribute TypeAttr = WebList.Attributes["type"];
                    if (TypeAttr != null)
                    {
                        //小寫
                        switch (TypeAttr.Value.ToLower())
                        {
                            case "faq":
                                Web.WebType = WebUrlType.FAQ;
                                break;
                            case "customservice":
                                Web.WebType = WebUrlType.CUSTOMSERVICE;
                                break;
                            case "homepage":
                                Web.WebType = WebUrlType.HOMEPAGE;            
                                break;
                            default:
                                Web.WebType = WebUrlType.OTHER;            
                                break;
                        }

                    }

                    System.Xml.XmlAttribute TagAttr = WebList.Attributes["Tag"];
                    if (TagAttr != null)
                    {
                        Web.strTag = TagAttr.Value;
                    }

                    Web.ListInfo = new List<UrlInfo>();

                    //再取出url下的info資訊
                   System.Xml.XmlNodeList InfoList =  WebList.SelectNodes("Info");
 
                    foreach (System.Xml.XmlNode Info in InfoList)
                    {
                        UrlInfo NewInfo = new UrlInfo();

                        System.Xml.XmlAttribute CultureAttr = Info.Attributes["Culture"];
                        if (CultureAttr != null)
                        {
                            NewInfo.strCulture = CultureAttr.Value;
                        }

                        System.Xml.XmlAttribute ValueAttr = Info.Attributes["value"];
                        if (ValueAttr!=null)
                        {
                            NewInfo.strUrl = ValueAttr.Value;
                        }

                        if (!string.IsNullOrWhiteSpace(NewInfo.strUrl) )
                        {
                            Web.ListInfo.Add(NewInfo);
                        }
                          
                    }

                    if (Web.ListInfo.Count > 0)
                        {
                            UrlList.Add(Web);
                        }
                    }
            }
            catch (Exception)
            {               
            }
            return UrlList;
        }
    }
}
