// Stand-in for Microsoft Outlook, the host program (not rebuilt): `Outlook.exe MAILBOX.json` loads the add-in
// beside it as Office does, through the VSTO stand-in and with the add-in's own settings file, and shows a main
// window with the mailbox, the add-in's ribbon controls and task panes, and windows to read and write emails.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Newtonsoft.Json;

namespace Outlook
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // As Office does, an add-in's failure is reported and the program goes on.
            System.Windows.Forms.Application.ThreadException += (s, e) => Console.Error.WriteLine("The add-in failed: " + e.Exception);
            System.Windows.Forms.Application.Run(Start(args[0]));
        }

        public static MainWindow Start(string mailboxPath)
        {
            var app = new OutlookApplication();
            var factory = new Factory();
            var addIn = OutlookAddInBase.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Talnevia.dll"), factory, app);
            var mailbox = JsonConvert.DeserializeObject<List<Mail>>(File.ReadAllText(mailboxPath));
            mailbox.ForEach(m => m.Application = app);
            app.MainWindow = new MainWindow(app, mailbox);
            addIn.Start();
            app.MainWindow.Ribbon = new Ribbon(addIn.GetRibbonExtensibility());
            app.MainWindow.ShowAddIn(factory.CustomTaskPanes);
            app.MainWindow.FormClosed += (s, e) => addIn.Stop();
            return app.MainWindow;
        }
    }

    public class RibbonControl : IRibbonControl
    {
        public string Id { get; set; }
        public object Context { get; set; }
    }

    // The add-in's ribbon XML made into buttons; their callbacks are called by name.
    public class Ribbon : IRibbonUI
    {
        private readonly IRibbonExtensibility addIn;
        private readonly XElement ui;
        private readonly List<Tuple<XElement, ButtonBase, RibbonControl>> controls = new List<Tuple<XElement, ButtonBase, RibbonControl>>();

        public Ribbon(IRibbonExtensibility addIn)
        {
            this.addIn = addIn;
            // Only the explorer's ribbon XML is fetched, and its tabs are reused for the email
            // windows as well; Outlook calls GetCustomUI separately for each inspector kind with
            // its own ribbon ID.
            ui = XElement.Parse(addIn.GetCustomUI("Microsoft.Outlook.Explorer"));
            Call((string)ui.Attribute("onLoad"), this);
        }

        public void AddTo(Control bar, string tabIdMso, object context)
        {
            // Only button and toggleButton elements under the tab with this idMso become controls;
            // other ribbon controls are skipped, unlike in Outlook. Their getLabel, getImage,
            // getEnabled, getVisible and getPressed callbacks are read when added and again on
            // InvalidateControl.
            foreach (var element in ui.Descendants().Where(e => (string)e.Attribute("idMso") == tabIdMso).Descendants()
                .Where(e => e.Name.LocalName == "button" || e.Name.LocalName == "toggleButton"))
            {
                var control = new RibbonControl { Id = (string)element.Attribute("id"), Context = context };
                ButtonBase button = element.Name.LocalName == "toggleButton"
                    ? (ButtonBase)new CheckBox { Appearance = Appearance.Button }
                    : new Button();
                button.Name = control.Id;
                button.AutoSize = true;
                button.UseMnemonic = false;
                button.TextImageRelation = TextImageRelation.ImageAboveText;
                button.Click += (s, e) =>
                {
                    var toggle = button as CheckBox;
                    Call((string)element.Attribute("onAction"), toggle == null ? new object[] { control } : new object[] { control, toggle.Checked });
                };
                var item = Tuple.Create(element, button, control);
                controls.Add(item);
                bar.Controls.Add(button);
                Refresh(item);
            }
        }

        public void InvalidateControl(string ControlID)
        {
            // Buttons of closed windows are dropped first, and matching buttons are redrawn at
            // once rather than when the ribbon is next shown.
            controls.RemoveAll(c => c.Item2.IsDisposed);
            foreach (var item in controls.Where(c => c.Item3.Id == ControlID).ToList())
            {
                Refresh(item);
            }
        }

        private void Refresh(Tuple<XElement, ButtonBase, RibbonControl> item)
        {
            Func<string, object> get = name => item.Item1.Attribute(name) == null ? null : Call((string)item.Item1.Attribute(name), item.Item3);
            item.Item2.Text = (string)item.Item1.Attribute("label") ?? (string)get("getLabel");
            item.Item2.Image = get("getImage") as Image;
            item.Item2.Enabled = (bool)(get("getEnabled") ?? true);
            item.Item2.Visible = (bool)(get("getVisible") ?? true);
            if (item.Item2 is CheckBox toggle)
            {
                toggle.Checked = (bool)get("getPressed");
            }
        }

        private object Call(string callback, params object[] args)
        {
            try
            {
                // Callbacks are found as public methods by name on the ribbon object. A failure
                // inside one is written to the error stream and gives null, so the button keeps
                // its default label, enablement or visibility.
                return addIn.GetType().GetMethod(callback).Invoke(addIn, args);
            }
            catch (TargetInvocationException ex)
            {
                Console.Error.WriteLine("The add-in's " + callback + " failed: " + ex.InnerException);
                return null;
            }
        }
    }

    public class MainWindow : Form, Explorer
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Left, Width = 260 };
        private readonly TextBox reading = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };
        private readonly FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70 };
        private readonly MailSelection selection = new MailSelection();

        public Ribbon Ribbon { get; set; }
        public Selection Selection => selection;
        // Read by the add-in's ribbon by reflection, as on Outlook's own explorer.
        public MailItem ActiveInlineResponse { get; private set; }

        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        public event ExplorerEvents_10_InlineResponseEventHandler InlineResponse;

        public MainWindow(OutlookApplication application, List<Mail> mailbox)
        {
            Text = "Inbox - Outlook";
            Size = new Size(1100, 650);
            Controls.Add(reading);
            Controls.Add(list);
            Controls.Add(bar);
            list.Items.AddRange(mailbox.ToArray());
            list.SelectedIndexChanged += (s, e) => Select(list.SelectedItem as Mail);
            AddButton(bar, "New", () => ((Mail)application.CreateItem(OlItemType.olMailItem)).Display(false));
            AddButton(bar, "Open", () => (list.SelectedItem as Mail)?.Display(false));
            AddButton(bar, "Reply", Reply);
        }

        public static void AddButton(Control bar, string text, Action action)
        {
            var button = new Button { Text = text, AutoSize = true, Name = text };
            button.Click += (s, e) => action();
            bar.Controls.Add(button);
        }

        public void ShowAddIn(IEnumerable<Microsoft.Office.Tools.CustomTaskPane> panes)
        {
            Ribbon.AddTo(bar, "TabMail", this);
            foreach (var pane in panes)
            {
                var panel = new Panel { Dock = DockStyle.Right, Width = pane.Width, Visible = pane.Visible };
                panel.Controls.Add(pane.Control);
                pane.Control.Dock = DockStyle.Fill;
                pane.VisibleChanged += (s, e) => panel.Visible = pane.Visible;
                Controls.Add(panel);
                panel.BringToFront();
                reading.BringToFront();
            }
        }

        public void Select(Mail mail)
        {
            list.SelectedItem = mail;
            // The selection holds at most one email here, whereas Outlook's selection can hold
            // many.
            selection.Clear();
            selection.Add(mail);
            ActiveInlineResponse = null;
            reading.Text = "From: " + mail.SenderName + " <" + mail.SenderEmailAddress + ">\r\nTo: " + mail.To + "\r\nCC: " + mail.CC
                + "\r\nSubject: " + mail.Subject + "\r\nAttachments: " + string.Join(", ", mail.Attachments.Select(a => a.FileName))
                + "\r\n\r\n" + mail.Body;
            SelectionChange?.Invoke();
        }

        public void Reply()
        {
            if (selection.Count > 0)
            {
                var reply = selection[0].Reply();
                ActiveInlineResponse = reply;
                reading.Text = "Inline reply: " + reply.Subject + "\r\nTo: " + reply.To + "\r\n" + reply.Body;
                InlineResponse?.Invoke(reply);
            }
        }
    }

    // An email's own window: to read it, or to write it and send it.
    public class InspectorWindow : Form, Inspector
    {
        public object CurrentItem { get; }

        public InspectorWindow(Mail mail)
        {
            CurrentItem = mail;
            Text = (mail.Subject == "" ? "Untitled" : mail.Subject) + " - Message";
            Size = new Size(700, 500);
            var bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 70 };
            var body = new TextBox { Dock = DockStyle.Fill, Multiline = true, Text = mail.Body, ReadOnly = !mail.IsDraft };
            Controls.Add(body);
            if (mail.IsDraft)
            {
                var fields = new TableLayoutPanel { Dock = DockStyle.Top, Height = 60, ColumnCount = 2 };
                var to = new TextBox { Text = mail.To, Width = 500, Name = "To" };
                var subject = new TextBox { Text = mail.Subject, Width = 500, Name = "Subject" };
                fields.Controls.AddRange(new Control[] { new Label { Text = "To" }, to, new Label { Text = "Subject" }, subject });
                to.TextChanged += (s, e) => mail.To = to.Text;
                subject.TextChanged += (s, e) => mail.Subject = subject.Text;
                body.TextChanged += (s, e) => mail.Body = body.Text;
                Controls.Add(fields);
                MainWindow.AddButton(bar, "Send", mail.Send);
            }
            else
            {
                body.Text = "From: " + mail.SenderName + " <" + mail.SenderEmailAddress + ">\r\nSubject: " + mail.Subject + "\r\n\r\n" + mail.Body;
            }
            Controls.Add(bar);
            // The email window's bar gets the buttons from the Explorer XML's TabNewMailMessage or
            // TabReadMessage, with this window as the control's Context.
            mail.Application.MainWindow.Ribbon.AddTo(bar, mail.IsDraft ? "TabNewMailMessage" : "TabReadMessage", this);
        }
    }
}
