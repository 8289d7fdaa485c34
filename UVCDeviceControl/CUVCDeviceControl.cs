namespace UVCDeviceControl
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;       

    internal class CUVCDeviceControl : IDisposable
    {    
        private IntPtr m_pUVCDeviceControl = IntPtr.Zero;

        [DllImport("UVCDeviceControl.dll", EntryPoint = "CreateInstance", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr CreateInstance();
        [DllImport("UVCDeviceControl.dll", EntryPoint = "DisposeInstance", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DisposeInstance(IntPtr pInstance);
        [DllImport("UVCDeviceControl.dll", EntryPoint = "GetDeviceCount", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetDeviceCount(IntPtr pInstance, ref int nCount);
        [DllImport("UVCDeviceControl.dll", EntryPoint = "GetDeviceDisplayName", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetDeviceDisplayName(IntPtr pInstance, int nIndex, StringBuilder strDisplayname);
        [DllImport("UVCDeviceControl.dll", EntryPoint = "SetExtensionUnit", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool SetExtensionUnit(IntPtr pInstance, StringBuilder strDisplayname, int nID, byte[] ArrayContent, int nSize);
        [DllImport("UVCDeviceControl.dll", EntryPoint = "GetExtensionUnit", CallingConvention = CallingConvention.Cdecl)]
        private static extern bool GetExtensionUnit(IntPtr pInstance, StringBuilder strDisplayname, int nID, byte[] ArrayContent, ref int nSize);


        public CUVCDeviceControl()
        {
            m_pUVCDeviceControl = CreateInstance();
        }
        ~CUVCDeviceControl()
        {
            Dispose(false);
        }
        public void Dispose()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool bDisposing)
        {
            if (m_pUVCDeviceControl != IntPtr.Zero)
            {
                DisposeInstance(m_pUVCDeviceControl);
                m_pUVCDeviceControl = IntPtr.Zero;
            }
            if (bDisposing)
                GC.SuppressFinalize(this);
        }

        public bool GetDeviceCount(ref int nCount)
        {
            return GetDeviceCount(m_pUVCDeviceControl, ref nCount);
        }
        public bool GetDeviceDisplayName(int nIndex, StringBuilder strDisplayname)
        {
            return GetDeviceDisplayName(m_pUVCDeviceControl, nIndex, strDisplayname);
        }
        public bool SetExtensionUnit(StringBuilder strDisplayname, int nID, Byte[] ArrayContent, int nSize)
        {
            return SetExtensionUnit(m_pUVCDeviceControl, strDisplayname, nID, ArrayContent, nSize+1);
        }
        public bool GetExtensionUnit(StringBuilder strDisplayname, int nID, Byte[] ArrayContent, ref int nSize)
        {
            return GetExtensionUnit(m_pUVCDeviceControl, strDisplayname, nID, ArrayContent, ref nSize);
        }
        
    }
}
