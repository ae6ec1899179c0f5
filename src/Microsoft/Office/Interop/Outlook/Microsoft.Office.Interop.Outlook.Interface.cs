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

    public enum OlImportance
    {
        olImportanceLow = 0,
        olImportanceNormal = 1,
        olImportanceHigh = 2,
    }
    /// <summary>
    /// Specifies the standard set of Outlook items.
    /// </summary>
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

    /// <summary>
    /// Represents the entire Outlook application.
    /// </summary>
    [ComImport()]
    [Guid("00063001-0000-0000-C000-000000000046")]
    public interface Application
    {
        [DispId(0xF000)]
        Application Application
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0xF000)]
            get;
        }
        [DispId(0x111)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Explorer ActiveExplorer();
        [DispId(0x10A)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        dynamic CreateItem([In()] OlItemType ItemType);

        event ApplicationEvents_11_ItemSendEventHandler ItemSend;
    }

    /// <summary>
    /// Represents the window in which the contents of a folder are displayed.
    /// </summary>
    [ComImport()]
    [Guid("00063003-0000-0000-C000-000000000046")]
    public interface Explorer
    {
        [DispId(0x2204)]
        Selection Selection
        {
            [return: MarshalAs(UnmanagedType.Interface)]
            [DispId(0x2204)]
            get;
        }

        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        event ExplorerEvents_10_InlineResponseEventHandler InlineResponse;
    }

    /// <summary>
    /// Represents the window in which an Outlook item is displayed.
    /// </summary>
    [ComImport()]
    [Guid("00063005-0000-0000-C000-000000000046")]
    public interface Inspector
    {
        [DispId(0x2102)]
        object CurrentItem
        {
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [DispId(0x2102)]
            get;
        }
    }

    /// <summary>
    /// Represents a mail message.
    /// </summary>
    [ComImport()]
    [Guid("00063034-0000-0000-C000-000000000046")]
    public interface MailItem
    {
        [DispId(0xF003)]
        string EntryID { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xF003)] get; }
        [DispId(0xF025)]
        string ConversationID { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xF025)] get; }
        [DispId(0xC1A)]
        string SenderName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xC1A)] get; }
        [DispId(0xC1F)]
        string SenderEmailAddress { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xC1F)] get; }
        [DispId(0xE04)]
        string To { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xE04)] get; [param: In()] [param: MarshalAs(UnmanagedType.BStr)] [DispId(0xE04)] set; }
        [DispId(0xE03)]
        string CC { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xE03)] get; }
        [DispId(0xE02)]
        string BCC { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xE02)] get; }
        [DispId(0xF814)]
        Recipients Recipients { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0xF814)] get; }
        [DispId(0x37)]
        string Subject { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x37)] get; }
        [DispId(0x9100)]
        string Body { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x9100)] get; }
        [DispId(0xF404)]
        string HTMLBody { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0xF404)] get; }
        [DispId(0x39)]
        DateTime SentOn { [DispId(0x39)] get; }
        [DispId(0xF815)]
        Attachments Attachments { [return: MarshalAs(UnmanagedType.Interface)] [DispId(0xF815)] get; }
        [DispId(0x17)]
        OlImportance Importance { [DispId(0x17)] get; [param: In()] [DispId(0x17)] set; }

        [DispId(0xF0A6)]
        void Display([In()] [MarshalAs(UnmanagedType.Struct)] object Modal);
        [DispId(0xF075)]
        void Send();
    }

    /// <summary>
    /// Provides the ability to create, get, set, and delete properties on objects.
    /// </summary>
    [ComImport()]
    [Guid("0006302D-0000-0000-C000-000000000046")]
    public interface PropertyAccessor
    {
        [DispId(0xFA09)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetProperty([In()] [MarshalAs(UnmanagedType.BStr)] string SchemaName);
    }

    [ComImport()]
    [Guid("0006303B-0000-0000-C000-000000000046")]
    public interface Recipients : IEnumerable
    {
        [DispId(80)]
        int Count
        {
            [DispId(80)]
            get;
        }
    }

    [ComImport()]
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



    public delegate void ApplicationEvents_11_ItemSendEventHandler(
        [MarshalAs(UnmanagedType.IDispatch)] [In] object Item, 
        [In][Out] ref bool Cancel);

    
    
    public delegate void ExplorerEvents_10_InlineResponseEventHandler([MarshalAs(UnmanagedType.IDispatch)] object Item);
    
    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
}
