using AutoItX3Lib;
using Microsoft.Office.Core;
using System.Runtime;
using System.Runtime.InteropServices;
using Microsoft.Office;

namespace AutoItX3Lib
{
    [ComImport]
    [Guid("3D54C6B8-D283-40E0-8FAB-C97F05947EE8")]
    public interface IAutoItX3
    {
        /// Return type: void
        ///strSendText: BSTR->OLECHAR*
        ///nMode: int
        [DispId(73)]
        void Send([MarshalAs(UnmanagedType.BStr), In()] string strSendText, [In()] int nMode = 0);

        /// Return type: int
        ///strTitle: BSTR->OLECHAR*
        ///strText: BSTR->OLECHAR*
        ///nTimeout: int
        [DispId(107)]
        int WinWaitActive([MarshalAs(UnmanagedType.BStr), In()] string strTitle, [MarshalAs(UnmanagedType.BStr), In()] string strText = "", [In()] int nTimeout = 0);
    }
}
