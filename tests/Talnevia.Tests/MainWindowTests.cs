/*
 * Drives the main window and the panel as a user would: the ribbon toggle, selecting mails,
 * One-Click, the page opening a compose window, and the debug console. Selecting a mail fills
 * static state in FocusingEmail, FocusingSummary and TemporaryData, which the assertions read
 * directly. Because all tests share one fixture, the toggle test clicks twice and the One-Click
 * test reselects another mail, so each ends with the panel and button back in their usual state.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Talnevia.MessageObjects;
using Xunit;

namespace Talnevia.Tests
{
    // The main window's jobs, used through the Outlook stand-in as a user uses them.
    [Collection("Outlook")]
    public class MainWindowTests
    {
        private readonly OutlookFixture outlook;

        public MainWindowTests(OutlookFixture outlook)
        {
            this.outlook = outlook;
        }

        /// <summary>
        /// Find searches child controls recursively, and Single throws if the name is missing or
        /// appears more than once.
        /// </summary>
        private Control Button(string name)
        {
            return outlook.Window.Controls.Find(name, true).Single();
        }

        [Fact]
        public void RibbonTogglesThePanel()
        {
            // The toggle hides the pane's parent and relabels the button. The second click
            // restores both, so later tests see the panel expanded.
            OutlookFixture.Click(outlook.Window, "btnToggleCorr");
            Assert.False(ObjectHandler.taskPane.Control.Parent.Visible);
            Assert.Equal("Expand", Button("btnToggleCorr").Text);

            OutlookFixture.Click(outlook.Window, "btnToggleCorr");
            Assert.True(ObjectHandler.taskPane.Control.Parent.Visible);
            Assert.Equal("Collapse", Button("btnToggleCorr").Text);
        }

        [Fact]
        public void SelectingAnEmailFocusesItAndThePageChecksItsSender()
        {
            outlook.Window.Select(outlook.Mail(0));

            Assert.Equal("mail-1", FocusingEmail.EntryID);
            // Each recipient is held as "Name<address>"; joining with ";" shows there is exactly
            // one.
            Assert.Equal("Sam Ortiz<sam@talnevia.test>", string.Join(";", FocusingEmail.ToEmailAddress));
            // Attachments are held as name and size pairs, both as strings.
            Assert.Equal(new[] { new[] { "quote.txt", "28" } }, FocusingEmail.Attachments);
            Assert.Equal(1797240600, FocusingEmail.SentOn);
            // The looked-up summary is keyed by the sender's address, and the person-check lock is
            // released once the lookup completes.
            Assert.Equal("ann.lee@northwind.test", FocusingSummary.SummaryId);
            Assert.Equal("Lee", FocusingSummary.LastName);
            Assert.True(FocusingEmail.IsLookedUp);
            Assert.False(TemporaryData.personCheckIsLock);
            Assert.True(Button("btnLinkEmail").Visible);
            Assert.Equal("One-Click Email", Button("btnLinkEmail").Text);
        }

        [Fact]
        public void OneClickLinksTheEmailInThePage()
        {
            outlook.Window.Select(outlook.Mail(1));
            // Linking records the mail in the page's storage keyed by its entry id, then labels
            // the button "Linked" and disables it.
            OutlookFixture.Click(outlook.Window, "btnLinkEmail");

            Assert.Contains("\"mail-2\":{\"sender\":\"bo.chen@contoso.test\"", outlook.Run("GetJStorage()"));
            Assert.Equal("Linked", Button("btnLinkEmail").Text);
            Assert.False(Button("btnLinkEmail").Enabled);

            // Selecting a different, unlinked mail resets the button's label and enables it again.
            outlook.Window.Select(outlook.Mail(0));
            Assert.Equal("One-Click Email", Button("btnLinkEmail").Text);
            Assert.True(Button("btnLinkEmail").Enabled);
        }

        [Fact]
        public void PageWritesToAContact()
        {
            // The page asks for a mail to a contact; a visible compose window opens, addressed to
            // the contact, with low importance.
            outlook.Run("SendEmailTo('ann.lee@northwind.test')");

            var window = System.Windows.Forms.Application.OpenForms.OfType<Outlook.InspectorWindow>().Last();
            var mail = (Outlook.Mail)window.CurrentItem;
            Assert.Equal("ann.lee@northwind.test", mail.To);
            Assert.Equal(OlImportance.olImportanceLow, mail.Importance);
            Assert.True(window.Visible);
            window.Close();
        }

        [Fact]
        public void ConsoleShowsThePageMessagesAndRunsWhatIsTyped()
        {
            // The console attaches to the panel's browser with a debug URL; the using block
            // disposes it at the end.
            using (var console = new TalneviaConsole(outlook.Container.browser, "http://localhost:1902/"))
            {
                console.Show();
                var display = console.Controls.Find("txtConsoleDisplay", true).Single();
                outlook.Run("console.log('hello from the page')");
                // The typed text is run in the page, so 6 * 7 is evaluated there and appears as
                // "typed 42".
                console.Controls.Find("txtConsoleInput", true).Single().Text = "console.log('typed ' + 6 * 7)";
                OutlookFixture.Click(console, "btnSubmitCMD");

                Assert.Contains("Debug URL: http://localhost:1902/#", display.Text);
                // Page messages reach the display asynchronously, so WaitFor pumps events until
                // both lines appear.
                OutlookFixture.WaitFor(() => display.Text.Contains("LOG => hello from the page") && display.Text.Contains("LOG => typed 42"));
            }
        }
    }
}
