namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Collections;
    using Microsoft.Office;
    using Office = global::Microsoft.Office.Core;


    /// <summary>
    /// The AddressEntry object represents a messaging user. It is an element of the AddressEntries collection and, as such, represents an entry in an address book.
    ///        The AddressEntry object has been extended in Outlook 2002 to support a safer underlying architecture by using the new Contacts Address Provider. All AddressEntry objects now indirectly support the properties and methods from the ContactItem class and its substructures (Email, FileAs, MemberEmail, AddressEntry, and so on). Any code that worked with previous programming models should continue to work without change.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [Guid("0006304B-0000-0000-C000-000000000046")]
    public interface AddressEntry
    {
        [DispId(0x3003)]
        string Address
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3003)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3003)]
            set;
        }
        [DispId(0x3001)]
        string Name
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3001)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3001)]
            set;
        }
        [DispId(0x3002)]
        string Type
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3002)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3002)]
            set;
        }
    }

    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlImportance")]
    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2,
    }
    /// <summary>
    /// Specifies the standard set of Outlook items.
    /// </summary>
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6,
        olDistributionListItem = 7,
        olMobileItemSMS = 11,
        olMobileItemMMS = 12,
    }

    [ComImport()]
    [TypeIdentifier()]
    [Guid("00063007-0000-0000-C000-000000000046")]
    public interface Attachment
    {
        [DispId(0x3704)]
        string FileName
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            [DispId(0x3704)]
            get;
        }
        [DispId(0xFAFD)]
        PropertyAccessor PropertyAccessor
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0xFAFD)]
            get;
        }
        [DispId(0xFBE9)]
        int Size
        {
            [DispId(0xFBE9)]
            get;
        }
    }

    [ComImport()]
    [TypeIdentifier()]
    [Guid("0006303C-0000-0000-C000-000000000046")]
    [System.Reflection.DefaultMemberAttribute("Item")]
    public interface Attachments : IEnumerable
    {
        [DispId(80)]
        int Count
        {
            [DispId(80)]
            get;
        }
    }



    [ComImport()]
    [TypeIdentifier()]
    [Guid("00063087-0000-0000-C000-000000000046")]
    public interface Selection : IEnumerable
    {
        [DispId(80)]
        int Count
        {
            [DispId(80)]
            get;
        }
        [DispId(0)]
        object this[
            [In()]
            [MarshalAs(UnmanagedType.Struct)] 
            object Index] { [return: MarshalAs(UnmanagedType.IDispatch)] [DispId(0)] get; }
    }



    /// <summary>
    /// Represents an Outlook item, which can be a mail message, meeting
    ///    request, contact, journal entry, group, exchange distribution list,
    ///    or an address in an address book. You use the Recipient object
    ///    to determine such things as whether the recipient is required to attend a
    ///    meeting or if the recipient is a member of the Sales department. You can also
    ///    use the Recipient object to store any text needed, possibly to
    ///    signify an employee ID or contract number.
    ///        If the recipient is listed in his or her contact information as being an
    ///    employee, for example, then your code can access properties of the
    ///    contact, such as the e-mail address, fax number, or birthday.
    /// </summary>
    [ComImport()]
    [TypeIdentifier()]
    [Guid("00063045-0000-0000-C000-000000000046")]
    public interface Recipient
    {

        [DispId(121)]
        AddressEntry AddressEntry
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(121)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            [DispId(121)]
            set;
        }
    }



    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ApplicationEvents_11_ItemSendEventHandler")]
    public delegate void ApplicationEvents_11_ItemSendEventHandler(
        [MarshalAs(UnmanagedType.IDispatch)] [In] object Item, 
        [In][Out] ref bool Cancel);

    
    
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ExplorerEvents_10_InlineResponseEventHandler")]
    public delegate void ExplorerEvents_10_InlineResponseEventHandler([MarshalAs(UnmanagedType.IDispatch)] object Item);
    
    [TypeIdentifier("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ExplorerEvents_10_SelectionChangeEventHandler")]
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
}
