// Stand-in for Outlook's object model (Outlook, the host program, is not rebuilt): the application, its emails,
// recipients and attachments, as the Outlook stand-in program shows them. Only what the add-in calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;

namespace Outlook
{
    public class OutlookApplication : Application, IServiceProvider
    {
        public MainWindow MainWindow { get; set; }

        public event ApplicationEvents_11_ItemSendEventHandler ItemSend;

        public Application Application => this;

        public Explorer ActiveExplorer()
        {
            return MainWindow;
        }

        /// <summary>
        /// ItemType is ignored in this stub: every call gives a new draft Mail stamped with the
        /// current time, whereas Outlook creates an item of the requested type.
        /// </summary>
        public dynamic CreateItem(OlItemType ItemType)
        {
            return new Mail { Application = this, IsDraft = true, SentOn = DateTime.Now };
        }

        public object GetService(Type serviceType)
        {
            return this;
        }

        public bool Send(Mail mail)
        {
            bool cancel = false;
            ItemSend?.Invoke(mail, ref cancel);
            return !cancel;
        }
    }

    public class Mail : MailItem
    {
        private string to;

        [JsonIgnore]
        public OutlookApplication Application { get; set; }
        [JsonIgnore]
        public bool IsDraft { get; set; }
        [JsonIgnore]
        public InspectorWindow Window { get; set; }

        public string EntryID { get; set; } = Guid.NewGuid().ToString("N");
        public string ConversationID { get; set; } = Guid.NewGuid().ToString("N");
        public string SenderName { get; set; } = "";
        public string SenderEmailAddress { get; set; } = "";
        public string CC { get; set; } = "";
        public string BCC { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Body { get; set; } = "";
        public string HTMLBody { get; set; } = "";
        public DateTime SentOn { get; set; }
        public OlImportance Importance { get; set; } = OlImportance.olImportanceNormal;
        public MailRecipients Recipients { get; set; } = new MailRecipients();
        public MailAttachments Attachments { get; set; } = new MailAttachments();

        Recipients MailItem.Recipients => Recipients;
        Attachments MailItem.Attachments => Attachments;

        // Setting To resolves its addresses into recipients, as Outlook does.
        public string To
        {
            get { return to ?? string.Join("; ", Recipients.Select(r => r.Address)); }
            set
            {
                to = value;
                Recipients.Clear();
                Recipients.AddRange(value.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(a => new MailRecipient { Name = a.Trim(), Address = a.Trim() }));
            }
        }

        public void Display(object Modal)
        {
            if (Window == null || Window.IsDisposed)
            {
                Window = new InspectorWindow(this);
            }
            Window.Show();
            Window.Activate();
        }

        public void Send()
        {
            if (Application.Send(this))
            {
                Console.WriteLine("Sent: To " + To + ", Subject " + Subject + ", Importance " + Importance + Environment.NewLine + Body);
                Window?.Close();
            }
        }

        /// <summary>
        /// The reply gets a fresh ConversationID from its initializer in this stub, whereas in
        /// Outlook a reply stays in the original email's conversation.
        /// </summary>
        public Mail Reply()
        {
            Mail reply = Application.CreateItem(OlItemType.olMailItem);
            reply.To = SenderEmailAddress;
            reply.Subject = "RE: " + Subject;
            reply.Body = Environment.NewLine + "-----" + Environment.NewLine + Body;
            return reply;
        }

        public override string ToString()
        {
            return SenderName + ": " + Subject;
        }
    }

    public class MailRecipients : List<MailRecipient>, Recipients
    {
    }

    public class MailRecipient : Recipient, AddressEntry
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public string Type { get; set; } = "SMTP";

        [JsonIgnore]
        public AddressEntry AddressEntry
        {
            get { return this; }
            set { }
        }
    }

    public class MailAttachments : List<MailAttachment>, Attachments
    {
    }

    public class MailAttachment : Attachment, PropertyAccessor
    {
        private const string AttachmentData = "http://schemas.microsoft.com/mapi/proptag/0x37010102";

        public string FileName { get; set; }
        public byte[] Content { get; set; }

        public int Size => Content.Length;

        public PropertyAccessor PropertyAccessor => this;

        public object GetProperty(string SchemaName)
        {
            if (SchemaName != AttachmentData)
            {
                throw new ArgumentException("Unknown property " + SchemaName);
            }
            return Content;
        }
    }

    public class MailSelection : List<Mail>, Selection
    {
        // Outlook's collections count from 1.
        object Selection.this[object Index] => this[Convert.ToInt32(Index) - 1];
    }
}
