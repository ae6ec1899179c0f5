namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime;
    using System.Runtime.InteropServices;
    using Microsoft.Office;
    

    [ComImport()]
    [Guid("000C0395-0000-0000-C000-000000000046")]
    public interface IRibbonControl
    {
        [DispId(2)]
        object Context
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(2)]
            get;
        }
    }
    /// <summary>
    /// Specifies the kind of restrictions to be applied on the task pane
    /// when it is docked.
    /// </summary>
    public enum MsoCTPDockPositionRestrict
    {
        msoCTPDockPositionRestrictNone = 0,
        msoCTPDockPositionRestrictNoChange = 1,
        msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3,
    }

    /// <summary>
    /// Interface implemented by COM Add-ins that are modifying the UI
    /// using the Ribbon.
    /// </summary>
    /// <remarks>
    /// Ribbon specific callbacks need to implement this interface
    /// to get access to the Ribbon XML from the COM Add-in.
    /// </remarks>
    [ComImport()]
    [Guid("000C0396-0000-0000-C000-000000000046")]
    public interface IRibbonExtensibility
    {
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomUI([MarshalAs(UnmanagedType.BStr)] [In] string RibbonID);
    }

    /// <summary>
    /// Interface from Ribbon to the COM Add-in.
    /// </summary>
    [ComImport()]
    [Guid("000C03A7-0000-0000-C000-000000000046")]
    public interface IRibbonUI
    {
        [DispId(2)]
        void InvalidateControl([MarshalAs(UnmanagedType.BStr)] [In] string ControlID);
    }
}
