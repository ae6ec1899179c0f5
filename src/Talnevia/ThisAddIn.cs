/*
 * Connects the Talnevia add-in to Outlook. At startup it stores the Outlook application in
 * ObjectHandler, puts a TalneviaContainer into a task pane that may dock only at the left or
 * right, and subscribes to the active explorer's selection and inline-reply events and to the
 * application's send event. When an email is selected, and when an email is sent while
 * TemporaryData.markEmailAsLink is set, its fields are copied into the static FocusingEmail before
 * the container or ribbon is called. The ribbon always comes from ObjectHandler.getRibbonInstance,
 * both for Outlook's request and for the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Talnevia.MessageObjects;

namespace Talnevia
{
    public partial class ThisAddIn
    {
        public TalneviaContainer container;
        /// <summary>
        /// Kept in a field rather than a local, so the explorer wrapper and the event hookups on it
        /// stay alive for the add-in's lifetime; Explorer_SelectionChange also reads Selection from
        /// it.
        /// </summary>
        private Explorer explorer;

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            ObjectHandler.app = this.Application;
            container = new TalneviaContainer();
            ObjectHandler.taskPane = this.CustomTaskPanes.Add(container, "Talnevia");
            ObjectHandler.taskPane.DockPositionRestrict = MsoCTPDockPositionRestrict.msoCTPDockPositionRestrictNoHorizontal;
            ObjectHandler.taskPane.Visible = true;

            explorer = this.Application.ActiveExplorer();
            explorer.SelectionChange += new ExplorerEvents_10_SelectionChangeEventHandler(Explorer_SelectionChange);
            explorer.InlineResponse += new ExplorerEvents_10_InlineResponseEventHandler(Explorer_InlineResponse);
            this.Application.ItemSend += new ApplicationEvents_11_ItemSendEventHandler(Application_ItemSend);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        private void Explorer_SelectionChange()
        {
            Selection selection = explorer.Selection;
            // Outlook collections count from 1, so this is the first selected item; a selection
            // that is empty or starts with a non-mail item gives null and nothing is updated.
            MailItem mail = selection.Count > 0 ? selection[1] as MailItem : null;
            if (mail == null)
            {
                return;
            }
            // The container is called only after FocusingEmail holds the new email's fields.
            FocusEmail(mail);
            container.callCheckPerson();
            container.refreshLinkEmailBtn();
        }

        private static void FocusEmail(MailItem mail)
        {
            FocusingEmail.EntryID = mail.EntryID;
            FocusingEmail.ConversationID = mail.ConversationID;
            FocusingEmail.SenderName = mail.SenderName;
            FocusingEmail.SenderEmailAddress = mail.SenderEmailAddress;
            // A new list each time, so recipients of the previously focused email never carry
            // over.
            FocusingEmail.ToEmailAddress = new List<EmailAddress>();
            // Outlook's Recipients holds To, CC and BCC recipients alike, so all of them land in
            // ToEmailAddress.
            foreach (Recipient recipient in mail.Recipients)
            {
                FocusingEmail.ToEmailAddress.Add(new EmailAddress(recipient.AddressEntry.Name, recipient.AddressEntry.Address));
            }
            FocusingEmail.CC = mail.CC;
            FocusingEmail.BCC = mail.BCC;
            FocusingEmail.Subject = mail.Subject;
            FocusingEmail.Body = mail.Body;
            FocusingEmail.BodyHTML = mail.HTMLBody;
            // Seconds since the Unix epoch as a double, e.g. a mail sent one day and 1.5 seconds
            // after the epoch (UTC) gives 86401.5.
            FocusingEmail.SentOn = (mail.SentOn.ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
            // One pair of strings per attachment, file name then size in bytes as text, e.g. {
            // "a.pdf", "2048" }.
            FocusingEmail.Attachments = mail.Attachments.Cast<Attachment>().Select(a => new[] { a.FileName, a.Size.ToString() }).ToArray();
        }

        private void Explorer_InlineResponse(object Item)
        {
            ObjectHandler.getRibbonInstance().btnLinkAndSend_Refresh();
        }

        private void Application_ItemSend(object Item, ref bool Cancel)
        {
            MailItem mail = Item as MailItem;
            // Only a send flagged for linking is handled; FocusEmail then overwrites the selected
            // email's data with the outgoing one, and clearing the flag afterwards keeps later
            // sends from being linked too. Cancel is never set, so the send always goes ahead.
            if (TemporaryData.markEmailAsLink && mail != null)
            {
                FocusEmail(mail);
                ObjectHandler.getRibbonInstance().btnLinkEmail_Click(null);
                TemporaryData.markEmailAsLink = false;
            }
        }

        protected override IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return ObjectHandler.getRibbonInstance();
        }

        #region VSTO generated code

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
