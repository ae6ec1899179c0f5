/*
 * User control that hosts the main embedded browser. On Load it creates the browser, registers
 * twelve C# functions the page can call, and makes sure the app data folder, cache folder and log
 * file exist. callCheckPerson and refreshLinkEmailBtn push the focused email's data into the
 * loaded page through named JavaScript functions. In the "dev" environment, remote debugging is
 * turned on and a console window is opened.
 */
using DotNetBrowser;
using DotNetBrowser.Events;
using DotNetBrowser.WinForms;
using Talnevia.Utils;
using System;
using System.Windows.Forms;
using Talnevia.MessageObjects;
using System.IO;
using Talnevia.CrossFunctions;
using System.Diagnostics;

namespace Talnevia
{
    public partial class TalneviaContainer : UserControl
    {

        public Browser browser;
        /// <summary>
        /// Set to true by the frame-finished handler.
        /// </summary>
        public bool browserIsReady;

        public void alertMessage(string msg)
        {
            MessageBox.Show(msg);
        }

        public TalneviaContainer()
        {
            InitializeComponent();
            this.Load += new EventHandler(TalneviaContainer_Load);
        }

        private void TalneviaContainer_Load(object sender, EventArgs e)
        {
            // The order matters: RegisterCrossFunctions needs the browser that InitBrowser
            // creates.
            InitBrowser();
            RegisterCrossFunctions();
            PrepareAppData();
        }

        private static string escapeJs(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        public void callCheckPerson()
        {
            // The body is base64-encoded and inserted without escapeJs, while the name and address
            // fields are escaped.
            string body = Utils.Utility.base64Encode(FocusingEmail.Body);
            string emailsActual = string.Join(";", FocusingEmail.ToEmailAddress);
            // Passes seven positional arguments, which must match the parameters of
            // CSharpCheckPerson in the page. The return value is ignored.
            this.browser.ExecuteJavaScriptAndReturnValue("CSharpCheckPerson('" + escapeJs(FocusingEmail.SenderName) + "', '" + escapeJs(FocusingEmail.SenderEmailAddress) + "', '" + body + "', '" + FocusingEmail.EntryID + "', '" + escapeJs(emailsActual) + "', '" + escapeJs(FocusingEmail.CC) + "', '" + escapeJs(FocusingEmail.BCC) + "')");
        }

        public void refreshLinkEmailBtn()
        {
            // Inserts EntryID without escaping.
            this.browser.ExecuteJavaScriptAndReturnValue("CSharpRefreshEmailLinkBtn('" + FocusingEmail.EntryID + "')");
        }

        private void PrepareAppData()
        {
            var appDataDir = AppData.getAppDataDir();
            var logFileDir = AppData.getLogFileDir();
            var cacheDir = AppData.getCacheDir();
            if (!Directory.Exists(appDataDir))
            {
                Directory.CreateDirectory(appDataDir);
            }

            if (!Directory.Exists(cacheDir))
            {
                Directory.CreateDirectory(cacheDir);
            }

            // The log path is checked as a file and created empty. Disposing the stream returned
            // by File.Create releases the handle so other code can open the file.
            if (!File.Exists(logFileDir))
            {
                File.Create(logFileDir).Dispose();
            }
        }

        void RegisterCrossFunctions()
        {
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
        }

        void InitBrowser()
        {
            // The debugging port switch is set before BrowserFactory.Create, so it is in place
            // when this browser starts.
            if (AppData.getEnvironment() == "dev")
            {
                BrowserPreferences.SetChromiumSwitches("--remote-debugging-port=1902");
            }
            // Uses a different data directory than the popup dialog's browser.
            BrowserContextParams browserContextParams = new BrowserContextParams(AppData.getBrowserDataDir());
            this.browser = BrowserFactory.Create(new BrowserContext(browserContextParams));

            BrowserView view = new WinFormsBrowserView(this.browser);
            this.Controls.Add((Control)view);
            var containerURL = "";
            if (AppData.getCode() != "pri")
            {
                containerURL = AppData.getBaseUrl() + "outlook-container-index-" + AppData.getCode() + ".html";
            }
            else
            {
                containerURL = AppData.getBaseUrl() + "outlook-container-index.html";
            }
            this.browser.LoadURL(containerURL);

            // The debugging URL is read in every environment but only used in "dev".
            var urlDebug = view.Browser.GetRemoteDebuggingURL();
            if(AppData.getEnvironment() == "dev")
            {
                // Opens the console window and hands the URL to Process.Start, which opens it with
                // the system's default handler.
                new TalneviaConsole(this.browser, urlDebug).Show();
                Process.Start(urlDebug);
            }

            // Subscribed after LoadURL.
            this.browser.FinishLoadingFrameEvent += new FinishLoadingFrameHandler(Browser_FinishLoadingFrameEvent);
        }

        private void Browser_FinishLoadingFrameEvent(object sender, FinishLoadingEventArgs e)
        {
            this.browserIsReady = true;
        }
    }
}
