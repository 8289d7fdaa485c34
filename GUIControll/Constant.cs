using System.Collections.Generic;

namespace GUIControll
{
    public delegate void OnGetPersentHandler(int nPersent);
    public delegate void OnGetDeviceVersionHandler(ref string strVersion);
    public delegate void OnBurnStartHandler(ref bool bIsSuccess);
    

    public interface IGuiMethod
    {
        OnBurnStartHandler OnBurnStartEvent { get; set; }
        OnGetDeviceVersionHandler OnGetDeviceVersionEvent { get; set; }
        OnGetPersentHandler OnGetPersentEvent { get; set; }

        // about dll command
        bool Init(GuiInfo oInfo);
        bool StartApplication();
        void SetPersent(int nPersent);

    }

    public struct GuiInfo
    {               
        public string strUpdateVersion;
        public string strDeviceVersion;
        public string strGuiDllName;
        public string strCulture;
        public string strDescription;
        public List<WebUrl> UrlList;//追加url資訊
        public GuiAutoModeInfo AutoModeInfo;        

    }

    public struct GuiAutoModeInfo
    {
        public bool bIsAutoMode;
        public int nRetryTimes;
    }

    //宣告結構為UrlInfo裡面放置Url和地區資訊
    public struct WebUrl
    {
        public WebUrlType WebType;
        public string strTag;//異動畫原規格書所以這次不需要用到 後續需求
        public List<UrlInfo> ListInfo;
    }

    public struct UrlInfo
    {
        public string strUrl;
        public string strCulture;
    }

    //網址的類型
    //需求是要讓外部能判別網址的類型 FAQ & 顧客 endUser ...等等後續還有應擴充的
    public enum WebUrlType
    {
        FAQ,
        HOMEPAGE,
        CUSTOMSERVICE,
        OTHER

    }

}
