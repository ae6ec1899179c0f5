/*
 * Drives the email windows through the shared fixture: a mail is selected in the main list, named
 * buttons are clicked, and the results are read back from the page's storage via GetJStorage, from
 * text written to the fixture's Output, and from control state. Every class in the "Outlook"
 * collection shares one fixture, so the selection, stored links and open windows carry over
 * between tests. Each test therefore selects its own mail first and closes any window it opens.
 */
using System.Linq;
using Talnevia.MessageObjects;
using Xunit;

namespace Talnevia.Tests
{
    // The email windows' jobs: One-Click on an open email, Advanced Email, Link & Send.
    [Collection("Outlook")]
    public class EmailWindowTests
    {
        private readonly OutlookFixture outlook;

        public EmailWindowTests(OutlookFixture outlook)
        {
            this.outlook = outlook;
        }

        [Fact]
        public void OneClickFromAnOpenEmail()
        {
            // Mail(2) is the third list entry, stored below as "mail-3": list indexes start at
            // zero and entry ids at one, as with Mail(0) and "mail-1" elsewhere.
            var mail = outlook.Mail(2);
            outlook.Window.Select(mail);
            OutlookFixture.Click(outlook.Window, "Open");
            // The click goes to the button on the opened mail's own window, not the main window's
            // One-Click button.
            OutlookFixture.Click(mail.Window, "btnLinkEmailOnRead");

            Assert.Contains("\"mail-3\":{\"sender\":\"dee@fabrikam.test\"", outlook.Run("GetJStorage()"));
            Assert.Equal("Linked", mail.Window.Controls.Find("btnLinkEmailOnRead", true).Single().Text);
            // Closing the read window keeps it from staying open for the rest of the shared
            // fixture's tests.
            mail.Window.Close();
        }

        [Fact]
        public void AdvancedEmailPullsTheEmailAndItsAttachmentsThenCloses()
        {
            outlook.Window.Select(outlook.Mail(0));
            OutlookFixture.Click(outlook.Window, "btnAdvancedLinkEmail");
            // The dialog reference is taken right after the click, because the dialog disposes
            // itself once its work is done; the wait below depends on that.
            var dialog = FocusingEmail.OpenningAdvancedLink;

            OutlookFixture.WaitFor(() => dialog.IsDisposed);
            Assert.Equal(540, TemporaryData.advanceLinkDialogHeight);
            Assert.Contains("Email to add: Quote for the spring order from ann.lee@northwind.test, record ann.lee@northwind.test Contacts Ann Lee", outlook.Output.ToString());
            // The attachment is logged as name and size joined by "<####>". A 28-byte file gives
            // ceil(28 / 3) = 10 groups of 4, so 40 Base64 characters.
            Assert.Contains("Attachment fetched: quote.txt<####>28, 40 characters of Base64", outlook.Output.ToString());
        }

        [Fact]
        public void LinkAndSendFromANewEmailLinksItAsItGoes()
        {
            outlook.Window.Select(outlook.Mail(0));
            OutlookFixture.Click(outlook.Window, "New");
            // Click returns no handle to the compose window, so the newest open InspectorWindow is
            // taken as the one just created.
            var window = System.Windows.Forms.Application.OpenForms.OfType<Outlook.InspectorWindow>().Last();
            var mail = (Outlook.Mail)window.CurrentItem;
            window.Controls.Find("To", true).Single().Text = "bo.chen@contoso.test";
            window.Controls.Find("Subject", true).Single().Text = "Offer";
            OutlookFixture.Click(window, "btnLinkAndSendNew");

            // A new, unsent mail is stored under its EntryID with an empty sender. Its recipient
            // is written as "address<address>", because only a bare address was typed.
            Assert.Contains("\"" + mail.EntryID + "\":{\"sender\":\"\",\"to\":\"bo.chen@contoso.test<bo.chen@contoso.test>\"", outlook.Run("GetJStorage()"));
            Assert.False(TemporaryData.markEmailAsLink);
            Assert.Contains("Sent: To bo.chen@contoso.test, Subject Offer", outlook.Output.ToString());
            // The compose window is disposed once it has been sent.
            Assert.True(window.IsDisposed);
        }

        [Fact]
        public void LinkAndSendFromAnInlineReplyOpensItAndPressesLinkAndSend()
        {
            outlook.Window.Select(outlook.Mail(1));
            OutlookFixture.Click(outlook.Window, "Reply");
            // With an inline reply open, the main window shows the Link & Send button.
            Assert.True(outlook.Window.Controls.Find("btnLinkAndSend", true).Single().Visible);
            OutlookFixture.Click(outlook.Window, "btnLinkAndSend");

            // After the click, the inline reply has its own visible window, and the keys sent
            // through AutoIt go to the window titled with the reply's subject.
            var reply = (Outlook.Mail)outlook.Window.ActiveInlineResponse;
            Assert.True(reply.Window.Visible);
            Assert.Contains("AutoIt activated: RE: Meeting on Thursday - Message", outlook.Output.ToString());
            Assert.Contains("AutoIt sends: {ALT}+H+T+M+S", outlook.Output.ToString());
            reply.Window.Close();
        }

        [Fact]
        public void LinkAndSendInTheMainWindowPressesNothingWithoutAReplyWindow()
        {
            outlook.Window.Select(outlook.Mail(1));
            OutlookFixture.Click(outlook.Window, "Reply");
            var reply = (Outlook.Mail)outlook.Window.ActiveInlineResponse;
            // The subject is renamed away from the "RE:" form that the previous test's window
            // title used; after that, the click must send no keys.
            reply.Subject = "AW: Meeting on Thursday";
            // The current Output length is recorded so that only text written after this click is
            // searched.
            var before = outlook.Output.ToString().Length;
            OutlookFixture.Click(outlook.Window, "btnLinkAndSend");

            Assert.DoesNotContain("AutoIt sends", outlook.Output.ToString().Substring(before));
            reply.Window.Close();
            outlook.Window.Select(outlook.Mail(0));
            // With the reply closed and a plain mail selected, calling the ribbon handler directly
            // with a null control must not throw.
            Assert.Null(Record.Exception(() => ObjectHandler.theRibbon.btnLinkAndSend_Click(null)));
        }
    }
}
