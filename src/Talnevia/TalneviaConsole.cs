/*
 * Debug window that shows the given browser's JavaScript console messages in a text box and runs
 * whatever is typed into the input box as script in that same browser.
 */
using DotNetBrowser;
using DotNetBrowser.Events;
using System;
using System.Windows.Forms;

namespace Talnevia
{
    public partial class TalneviaConsole : Form
    {

        public Browser browser { get; set; }

        public string debugUrl { get; set; }

        public TalneviaConsole(Browser br, string debugUrl)
        {
            InitializeComponent();
            Control.CheckForIllegalCrossThreadCalls = false;
            this.debugUrl = debugUrl;
            // The display starts with the remote debugging URL, followed by the same separator
            // used after each message.
            this.txtConsoleDisplay.AppendText("Debug URL: " + debugUrl + "#\n\n======\n");
            this.browser = br;
            this.browser.ConsoleMessageEvent += new ConsoleMessageHandler(Browser_ConsoleMessageEvent);
            // Unsubscribes on disposal so the browser no longer calls into this form once it is
            // gone.
            this.Disposed += (sender, e) => this.browser.ConsoleMessageEvent -= Browser_ConsoleMessageEvent;

        }

        private void Browser_ConsoleMessageEvent(object sender, ConsoleEventArgs e)
        {
            // BeginInvoke queues the append on the form's UI thread without blocking the browser's
            // event thread.
            this.BeginInvoke((Action)(() => this.txtConsoleDisplay.AppendText(e.Level + " => " + e.Message + " at " + e.LineNumber + " => " + e.Source + "#\n\n======\n")));
        }

        private void btnSubmitCMD_Click(object sender, EventArgs e)
        {
            string cmd = this.txtConsoleInput.Text;
            // Runs the input text exactly as typed, and no result is shown.
            this.browser.ExecuteJavaScript(cmd);
        }
    }
}
