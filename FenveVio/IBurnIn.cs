namespace FenveVio
{
    public enum BurnInState {
        FAIL = -1,
        UNKNOWN = 0,
        SUCCESS = 1
    }

    public struct BurnToolInfo         
    {
        public int nDurationSec;
        public string strDllName;
        public bool bIsVersionTool;       
        public bool bIsNeedBurn;

        public bool bIsSerialBurn;        
        public string strSerialNumber;        

        public string strBinSource;       
        public string strBurnExe;
        public string strBurnBin;

        public string strSerialExe;
        public string strSerialConfig;        
    }

    public interface IBurnMethod
    {
        double nProcessPersent { get; }

        int StartBurn();
        int BurnSerialNumber();
        string GetVersion();
        int Init(BurnToolInfo oInfo);
    }
}
