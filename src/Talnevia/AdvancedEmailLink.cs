/*
 * Hosts the embedded Chromium browser (DotNetBrowser) in a dialog and loads a web page whose URL
 * comes from AppData. It exposes C# function objects that the page's script can call, and it
 * pushes the currently focused email into the page through a JavaScript call. The email data is
 * read from the static FocusingEmail and FocusingSummary objects. The browser is created in the
 * Load event, so setEmailContent and the other browser calls only work after the form has loaded.
 * Closing and resizing start a worker thread, and that thread marshals the work back to the UI
 * thread with Invoke.
 */
using DotNetBrowser;
using DotNetBrowser.WinForms;
using System;
using System.Net;
using System.Windows.Forms;
using System.IO;
using Talnevia.Utils;
using Talnevia.MessageObjects;
using Newtonsoft.Json;
using Talnevia.CrossFunctions;
using System.Threading;
using static System.Net.WebRequestMethods;
using DotNetBrowser.Events;
using System.Runtime.Remoting.Contexts;

namespace Talnevia
{
    public partial class AdvancedEmailLink : Form
    {
        /// <summary>
        /// Null until InitBrowser runs during Load; every method that touches the page relies on it
        /// being set by then.
        /// </summary>
        public Browser browser;
        public bool browserIsReady;

        /// <summary>
        /// Holds the worker started by CloseMe.
        /// </summary>
        private Thread theThread;
        public AdvancedEmailLink()
        {
            // The designer code subscribes AdvancedEmailLink_Load here, so on Load the size is set
            // first and the browser is built second by the handler added below.
            InitializeComponent();

            theThread = null;
            this.FormClosed += AdvancedEmailLink_FormClosed;
            this.Load += AdvancedEmailLink_LoadBrowser;
        }

        private void AdvancedEmailLink_LoadBrowser(object sender, EventArgs e)
        {
            InitBrowser();
            RegisterCrossFunctions();
        }

        private void AdvancedEmailLink_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes this form's browser, then the browser and form referenced by
            // FocusingEmail.OpenningAdvancedLink, but only when that shared reference is set.
            if(MessageObjects.FocusingEmail.OpenningAdvancedLink != null)
            {
                this.browser.Dispose();
                MessageObjects.FocusingEmail.OpenningAdvancedLink.browser.Dispose();
                MessageObjects.FocusingEmail.OpenningAdvancedLink.Dispose();
            }
        }

        private void AdvancedEmailLink_FormClosing(object sender, FormClosingEventArgs e)
        {

            this.browser.Dispose();
            this.theThread.Abort();
        }

        private void AdvancedEmailLink_Load(object sender, EventArgs e)
        {
            // Sets the outer size to 700x420, replacing the designer's 684x381 client size;
            // setHeight may later raise the height.
            this.Height = 420;
            this.Width = 700;
        }

        private static string escapeJs(string value)
        {
            if (value == null)
            {
                return value;
            }
            // Backslashes are doubled first so the backslashes added for quotes and line breaks
            // are not doubled again. For example, it's becomes it\'s and a\b becomes a\\b, so the
            // text is safe inside a single-quoted JS literal. A null input stays null, and
            // concatenating null in C# adds nothing, so a null field arrives in the page as ''.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        public void setEmailContent()
        {
            // Both bodies are base64-encoded and then placed in the script without escapeJs.
            string bodyHTML = Talnevia.Utils.Utility.base64Encode(MessageObjects.FocusingEmail.BodyHTML);
            string body = Talnevia.Utils.Utility.base64Encode(MessageObjects.FocusingEmail.Body);

            if (MessageObjects.FocusingEmail.Subject == null)
            {
                // Writes the empty subject back into the shared FocusingEmail, so later readers
                // also see "" rather than null.
                MessageObjects.FocusingEmail.Subject = "";
            }

            string subject = escapeJs(MessageObjects.FocusingEmail.Subject);

            // Joins the recipients with ";", so ["a@x", "b@y"] becomes "a@x;b@y".
            string emailsActual = string.Join(";", MessageObjects.FocusingEmail.ToEmailAddress);
            string attachments = JsonConvert.SerializeObject(MessageObjects.FocusingEmail.Attachments);
            string summary = "";
            if(Talnevia.MessageObjects.FocusingSummary.SummaryId != "")
            {
                // Packs the four summary fields with a "<==>" separator, for example
                // "7<==>T<==>F<==>L". When SummaryId is "" the value stays empty.
                summary = Talnevia.MessageObjects.FocusingSummary.SummaryId + "<==>" + Talnevia.MessageObjects.FocusingSummary.SummaryType + "<==>" + Talnevia.MessageObjects.FocusingSummary.FirstName + "<==>" + Talnevia.MessageObjects.FocusingSummary.LastName;
            }
            // Passes eleven positional arguments to the page function CSharpSetEmailContent, and
            // their order must match its parameters. EntryID and SentOn are inserted as they are,
            // while the other text fields go through escapeJs. The return value is ignored.
            this.browser.ExecuteJavaScriptAndReturnValue("CSharpSetEmailContent('" + MessageObjects.FocusingEmail.EntryID + "', '" + escapeJs(MessageObjects.FocusingEmail.SenderEmailAddress) + "', '" + escapeJs(emailsActual) + "', '" + escapeJs(MessageObjects.FocusingEmail.CC) + "', '" + escapeJs(MessageObjects.FocusingEmail.BCC) + "', '" + subject + "', '" + bodyHTML + "', '" + MessageObjects.FocusingEmail.SentOn + "', '" + body + "', '" + escapeJs(attachments) + "', '" + escapeJs(summary) + "')");
            this.increasePadHeight(MessageObjects.FocusingEmail.Attachments);
        }

        public void increasePadHeight(string[][] attachments)
        {
          // Reads the shared FocusingEmail.Attachments. With at least one attachment the dialog
          // grows to 540, and otherwise it keeps the height set on Load.
          if(MessageObjects.FocusingEmail.Attachments.Length > 0)
            {
                setHeight(540);
            }
        }

        void RegisterCrossFunctions()
        {
            // Each name becomes a function the page script can call, backed by the given C#
            // object. The browser must already exist, which is why this runs after InitBrowser.
            // This list is the container's twelve functions plus CloseAdvancedLink,
            // DownloadAttachment and AdvanceEmailSetContent.
            this.browser.RegisterFunction("DownloadResource", new Talnevia.CrossFunctions.DownloadResource());

            this.browser.RegisterFunction("GetJStorage", new Talnevia.CrossFunctions.GetJStorage());
            this.browser.RegisterFunction("SaveJStorage", new Talnevia.CrossFunctions.SaveJStorage());
            this.browser.RegisterFunction("OpenALink", new Talnevia.CrossFunctions.OpenALink());

            this.browser.RegisterFunction("SendEmailTo", new Talnevia.CrossFunctions.SendEmailTo());
            this.browser.RegisterFunction("UpdateLinkEmailButton", new Talnevia.CrossFunctions.UpdateLinkEmailButton());
            this.browser.RegisterFunction("FreezePersonLock", new Talnevia.CrossFunctions.FreezePersonLock());
            this.browser.RegisterFunction("MarkEmailLookup", new Talnevia.CrossFunctions.MarkEmailLookup());
            this.browser.RegisterFunction("UpdateSummaryData", new Talnevia.CrossFunctions.UpdateSummaryData());
            this.browser.RegisterFunction("HideLinkEmailBtn", new Talnevia.CrossFunctions.HideLinkEmailBtn());
            this.browser.RegisterFunction("GetCurrentEmailID", new Talnevia.CrossFunctions.GetCurrentEmailID());
            this.browser.RegisterFunction("GetAddinVersion", new Talnevia.CrossFunctions.GetAddinVersion());
            this.browser.RegisterFunction("CloseAdvancedLink", new Talnevia.CrossFunctions.CloseAdvancedLink());
            this.browser.RegisterFunction("DownloadAttachment", new Talnevia.CrossFunctions.DownloadAttachment());
            this.browser.RegisterFunction("AdvanceEmailSetContent", new Talnevia.CrossFunctions.AdvanceEmailSetContent());

        }

        void InitBrowser()
        {
            // Uses the popup data directory, which is separate from the directory used by the
            // container's browser.
            BrowserContextParams browserContextParams = new BrowserContextParams(AppData.getBrowserPopupDataDir());
            this.browser = BrowserFactory.Create(new BrowserContext(browserContextParams));

            BrowserView view = new WinFormsBrowserView(this.browser);
            this.Controls.Add((Control)view);

            var postPopupURL = "";
            // With code "pri" the page is the base file name, and any other code is inserted
            // before .html with a hyphen. For example, code x gives outlook-advanced-email-x.html.
            if (AppData.getCode() != "pri")
            {
                postPopupURL = AppData.getBaseUrl() + "outlook-advanced-email-" + AppData.getCode() + ".html";
            }
            else
            {
                postPopupURL = AppData.getBaseUrl() + "outlook-advanced-email.html";
            }
            this.browser.LoadURL(postPopupURL);
        }

        void LoadPage()
        {
            Thread.Sleep(1000);
            var postPopupURL = "";
            if (AppData.getCode() != "pri")
            {
                postPopupURL = AppData.getBaseUrl() + "outlook-advanced-email-" + AppData.getCode() + ".html";
            }
            else
            {
                postPopupURL = AppData.getBaseUrl() + "outlook-advanced-email.html";
            }
            this.browser.LoadURL(postPopupURL);
        }

        private void Browser_FinishLoadingFrameEvent(object sender, FinishLoadingEventArgs e)
        {
            // Set to true once a frame finishes loading.
            this.browserIsReady = true;
        }

        public void CloseMe()
        {
            // The worker only hands the disposal to the UI thread. The IsDisposed check makes
            // calls after the first close do nothing.
            this.theThread = new Thread(new ThreadStart(this.ThreadProcSafe));
            this.theThread.Start();

        }

        //SAFE THREAD
        private void ThreadProcSafe()
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has disposed the browser and the
                // form.
                Invoke(new MethodInvoker(() =>
                {
                    if (!this.IsDisposed)
                    { 
                        this.browser.Dispose();
                        this.Dispose();
                    }
                }));
            }
            else
            {
                if (!this.IsDisposed)
                {
                    this.browser.Dispose();
                    this.Dispose();
                }
            }
        }
        public void setHeight(int height)
        {
            // ThreadStart takes no arguments, so the height is passed through the static
            // TemporaryData field. The worker reads that field when it runs, not when it is
            // started.
            TemporaryData.advanceLinkDialogHeight = height;
            Thread heightThread = new Thread(new ThreadStart(this.ThreadSetHeightSafe));
            heightThread.Start();

        }

        //SAFE THREAD
        private void ThreadSetHeightSafe()
        {
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    if (!this.IsDisposed)
                    {
                        this.Height = TemporaryData.advanceLinkDialogHeight;
                    }
                }));
            }
            else
            {
                if (!this.IsDisposed)
                {
                    this.Height = TemporaryData.advanceLinkDialogHeight;
                }
            }
        }
    }
}
