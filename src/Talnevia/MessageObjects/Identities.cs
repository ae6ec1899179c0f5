/*
 * Static holders for add-in-wide state: the email currently in focus, the summary in focus, shared
 * Outlook and ribbon handles, and assorted UI flags. Every field is static, so the constructors
 * create instances that carry nothing. Values stay until some other code overwrites them.
 */
using Microsoft.Office.Interop.Outlook;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Tools.Outlook;

namespace Talnevia.MessageObjects
{
    class FocusingEmail
    {
        public FocusingEmail() { }

        public static string ConversationID = "";
        public static string EntryID = "";
        public static string SenderName = "";
        public static string SenderEmailAddress = "";
        /// <summary>
        /// One list shared by all callers, created once. It is empty until entries are added.
        /// </summary>
        public static List<EmailAddress> ToEmailAddress = new List<EmailAddress>();
        public static string Subject = "";
        public static string Body = "";
        public static string BodyHTML = "";
        public static double SentOn = 0;
        public static string CC = "";
        public static string BCC = "";
        public static bool IsLookedUp = false;
        public static AdvancedEmailLink OpenningAdvancedLink = null;
        /// <summary>
        /// Starts as a zero-length jagged array rather than null, so a length check needs no null
        /// test.
        /// </summary>
        public static string[][] Attachments = new string[0][];

    }

    class FocusingSummary
    {
        public FocusingSummary() { }

        public static string SummaryType = "";
        public static string SummaryId = "";
        public static string FirstName = "";
        public static string LastName = "";

    }

    class ObjectHandler
    {
        public static TheRibbon theRibbon = null;
        public static Microsoft.Office.Interop.Outlook.Application app = null;
        public static Microsoft.Office.Tools.CustomTaskPane taskPane = null;

        /// <summary>
        /// Creates a TheRibbon only on the first call and returns that same one afterwards. The app
        /// and taskPane fields have no such creation and stay null until assigned.
        /// </summary>
        public static TheRibbon getRibbonInstance()
        {
            if (theRibbon == null)
            {
                theRibbon = new TheRibbon();
            }
            return theRibbon;
        }
    }

    class TemporaryData
    {
        public TemporaryData()
        {

        }

        public static bool personCheckIsLock = false;

        public static string selectedMailCID = "";
        public static string selectedMailEID = "";

        public static bool markEmailAsLink = false;

        public static int advanceLinkDialogHeight = 0;
        /// <summary>
        /// Starts true, unlike the other flags here, which start false.
        /// </summary>
        public static bool firstTimeChanged = true;

    }



}
