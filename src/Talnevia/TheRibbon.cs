/*
 * Supplies the Outlook ribbon. Office fetches the XML layout through GetCustomUI, passes the
 * ribbon object to Ribbon_Load, and then calls the public get and click callbacks named in that
 * XML. The callbacks read shared static state (ObjectHandler.taskPane, FocusingEmail,
 * FocusingSummary) to choose labels, visibility and what to send. Each state change updates a
 * private field and then calls InvalidateControl, which makes Office call that control's getters
 * again, so those calls need Ribbon_Load to have run first. The link buttons pass the focused
 * email to the embedded browser page by building a JavaScript call string.
 */
using Talnevia.MessageObjects;
using Talnevia.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using AutoItX3Lib;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Talnevia.Utils;
using Application = Microsoft.Office.Interop.Outlook.Application;
using Office = Microsoft.Office.Core;
using Microsoft.Win32;

namespace Talnevia
{
    [ComVisible(true)]
    public class TheRibbon : Office.IRibbonExtensibility
    {
        /// <summary>
        /// Null until Office calls Ribbon_Load; every InvalidateControl call goes through it.
        /// </summary>
        private Office.IRibbonUI ribbon;

        private string btnToggleCorr_Label = "Collapse";
        /// <summary>
        /// These three fields back both the main-window button and the read-window button, so a
        /// change here shows on both once both are invalidated.
        /// </summary>
        private bool btnLinkEmail_Enable = true;
        private string btnLinkEmail_Label = "One-Click Email";
        private bool btnLinkEmail_Visible = true;
        private bool btnAdvancedLinkEmail_Visible = true;

        public TheRibbon()
        {
        }

        #region Custom Button

        //Toggle Talnevia

        public void btnToggleCorr_Click(Office.IRibbonControl control, bool pressed)
        {
            // The toggle's pressed state drives the task pane directly; invalidating afterwards
            // makes Office re-read GetPressed and GetLabel, so the label flips between Collapse
            // and Expand.
            if (pressed) 
            {
                ObjectHandler.taskPane.Visible = true;
            }
            else
            {
                ObjectHandler.taskPane.Visible = false;
            }
            ribbon.InvalidateControl("btnToggleCorr");
        }

        public bool btnToggleCorr_GetPressed(Office.IRibbonControl control)
        {
            return ObjectHandler.taskPane.Visible;
        }

        public Bitmap btnToggleCorr_GetImage(Office.IRibbonControl control)
        {
            return Resources.icon_global;
        }

        public string btnToggleCorr_GetLabel(Office.IRibbonControl control)
        {
            // The label is derived from the pane's current visibility, not from the stored field:
            // a visible pane gives "Collapse", a hidden one gives "Expand".
            if (ObjectHandler.taskPane.Visible)
            {
                btnToggleCorr_Label = "Collapse";
            }
            else
            {
                btnToggleCorr_Label = "Expand";
            }
            return btnToggleCorr_Label;
        }

        //onetime link to email 
        public Bitmap btnLinkEmail_GetImage(Office.IRibbonControl control)
        {
            return Resources.icon_link_email;
        }

        public string btnLinkEmail_GetLabel(Office.IRibbonControl control)
        {
            return btnLinkEmail_Label;
        }

        public bool btnLinkEmail_GetEnable(Office.IRibbonControl control)
        {
            return btnLinkEmail_Enable;
        }

        public bool btnLinkEmail_GetVisible(Office.IRibbonControl control)
        {
            // An empty SummaryId hides the button whatever btnLinkEmail_Visible holds; the
            // read-window variant below skips this check.
            if (FocusingSummary.SummaryId == "")
            {
                return false;
            }
            return btnLinkEmail_Visible;
        }

        public void btnLinkEmail_SetVisible(bool valueTo)
        {
            // Before Ribbon_Load the call is dropped entirely, including the field update, so the
            // value set here is lost rather than applied later.
            if (ribbon != null)
            {
                btnLinkEmail_Visible = valueTo;
                ribbon.InvalidateControl("btnLinkEmail");
                ribbon.InvalidateControl("btnLinkEmailOnRead");
            }
        }

        public void btnLinkEmail_SetEnable(bool valueTo)
        {
            btnLinkEmail_Enable = valueTo;
            ribbon.InvalidateControl("btnLinkEmail");
            ribbon.InvalidateControl("btnLinkEmailOnRead");
        }

        public void btnLinkEmail_SetLabel(string labelTo)
        {
            btnLinkEmail_Label = labelTo;
            ribbon.InvalidateControl("btnLinkEmail");
            ribbon.InvalidateControl("btnLinkEmailOnRead");
        }

        /// <summary>
        /// The subject, addresses, CC and BCC pass through EscapeForJs because they sit inside
        /// single-quoted JavaScript literals; the body goes through Utility.base64Encode instead.
        /// </summary>
        public void btnLinkEmail_Click(Office.IRibbonControl control)
        {
            //encode email body to base64
            var encodeHtmlBody = Utility.base64Encode(FocusingEmail.BodyHTML);

            var subject = EscapeForJs(FocusingEmail.Subject);

            String listTo = String.Join(";", FocusingEmail.ToEmailAddress);
            Globals.ThisAddIn.container.browser.ExecuteJavaScriptAndReturnValue("CSharpLinkEmail('"
                + FocusingEmail.EntryID + "', '"
                + EscapeForJs(FocusingEmail.SenderEmailAddress) + "', '"
                + EscapeForJs(listTo) + "', '"
                + EscapeForJs(FocusingEmail.CC) + "', '"
                + EscapeForJs(FocusingEmail.BCC) + "', '"
                + subject + "', '"
                + encodeHtmlBody + "', '"
                + FocusingEmail.SentOn + "')");

            // After the call the button turns into a disabled "Linked" label; both control IDs are
            // invalidated so the main and read windows agree.
            btnLinkEmail_Label = "Linked";
            btnLinkEmail_Enable = false;
            ribbon.InvalidateControl("btnLinkEmail");
            ribbon.InvalidateControl("btnLinkEmailOnRead");
        }

        //onetime link to email advance
        public Bitmap btnAdvancedLinkEmail_GetImage(Office.IRibbonControl control)
        {
            return Resources.advance_link;
        }

        public string btnAdvancedLinkEmail_GetLabel(Office.IRibbonControl control)
        {
            return "Advanced Email";
        }

        public bool btnAdvancedLinkEmail_GetEnable(Office.IRibbonControl control)
        {
            return true;
        }

        public bool btnAdvancedLinkEmail_GetVisible(Office.IRibbonControl control)
        {

            return btnAdvancedLinkEmail_Visible;
        }

        public void btnAdvancedLinkEmail_SetVisible(bool valueTo)
        {
            if (ribbon != null)
            {
                btnAdvancedLinkEmail_Visible = valueTo;
                ribbon.InvalidateControl("btnAdvancedLinkEmail");
                ribbon.InvalidateControl("btnAdvancedLinkEmailOnRead");
            }
        }

        public void btnAdvancedLinkEmail_SetEnable(bool valueTo)
        {
            //no-code
        }

        public void btnAdvancedLinkEmail_SetLabel(string labelTo)
        {
            //no-code
        }

        public void btnAdvancedLinkEmail_Click(Office.IRibbonControl control)
        {
            // The earlier window's browser is disposed before the window itself, and the new
            // window replaces it in FocusingEmail, so this button keeps at most one such window
            // open.
            if (FocusingEmail.OpenningAdvancedLink != null)
            {
                FocusingEmail.OpenningAdvancedLink.browser.Dispose();
                FocusingEmail.OpenningAdvancedLink.Dispose();
            }
            var advanceEmailLink = new AdvancedEmailLink();
            advanceEmailLink.Show();
            FocusingEmail.OpenningAdvancedLink = advanceEmailLink;
            advanceEmailLink.Focus();
        }

        //link email and send at outlook main window
        public Bitmap btnLinkAndSend_GetImage(Office.IRibbonControl control)
        {
            return Resources.icon_link_email;
        }

        /// <summary>
        /// Re-queries btnLinkAndSend_GetVisible, so a SummaryId change shows up on the ribbon.
        /// </summary>
        public void btnLinkAndSend_Refresh()
        {
            ribbon.InvalidateControl("btnLinkAndSend");
        }

        public bool btnLinkAndSend_GetVisible(Office.IRibbonControl control)
        {
            if (FocusingSummary.SummaryId == "")
            {
                return false;
            }
            return true;
        }

        public void btnLinkAndSend_Click(Office.IRibbonControl control)
        {
            var explorer = ObjectHandler.app.ActiveExplorer();
            // ActiveInlineResponse is read by late-bound reflection on the explorer; the cast
            // yields null when there is no inline reply in the reading pane, and the method then
            // does nothing.
            var inlineResponse = explorer.GetType().InvokeMember(
            "ActiveInlineResponse",
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty,
            null, explorer, null) as Microsoft.Office.Interop.Outlook.MailItem;
            if (inlineResponse == null)
            {
                return;
            }
            // Display(false) opens the inline reply in its own non-modal window. AutoIt then waits
            // up to 10 seconds for an active window whose title matches the RE:/FW: pattern and
            // sends a fixed key sequence only when the wait returns 1.
            inlineResponse.Display(false);
            var autoIt = new AutoItX3();
            if (autoIt.WinWaitActive("[REGEXPTITLE:(RE:|FW:).+]", "", 10) == 1)
            {
                autoIt.Send("{ALT}+H+T+M+S");
            }
        }

        // link and send from new email item

        public Bitmap btnLinkAndSendNew_GetImage(Office.IRibbonControl control)
        {
            return Resources.icon_link_email;
        }

        public void btnLinkAndSendNew_Click(Office.IRibbonControl control)
        {
            // Context is an Inspector only when the button is clicked in an item window; the flag
            // is set before Send so it is already in place while the send runs.
            if (control.Context is Microsoft.Office.Interop.Outlook.Inspector)
            {
                TemporaryData.markEmailAsLink = true;

                ((control.Context as Inspector).CurrentItem as MailItem).Send();
            }
            
        }

        public bool btnLinkAndSendNew_GetVisible(Office.IRibbonControl control)
        {
            if (FocusingSummary.SummaryId == "")
            {
                return false;
            }
            return true;
        }

        public void btnLinkAndSendNew_Refresh()
        {
            ribbon.InvalidateControl("btnLinkAndSendNew");
        }

        //button for email onread 

        //onetime link to email 
        public Bitmap btnLinkEmailOnRead_GetImage(Office.IRibbonControl control)
        {
            return Resources.icon_link_email;
        }

        public string btnLinkEmailOnRead_GetLabel(Office.IRibbonControl control)
        {
            return btnLinkEmail_Label;
        }

        public bool btnLinkEmailOnRead_GetEnable(Office.IRibbonControl control)
        {
            return btnLinkEmail_Enable;
        }

        public bool btnLinkEmailOnRead_GetVisible(Office.IRibbonControl control)
        {
            return btnLinkEmail_Visible;
        }

        /// <summary>
        /// Same flow as btnLinkEmail_Click, except that a null subject is first replaced with "" in
        /// FocusingEmail itself, which changes the shared state.
        /// </summary>
        public void btnLinkEmailOnRead_Click(Office.IRibbonControl control)
        {
            //encode email body to base64
            var encodeHtmlBody = Utility.base64Encode(FocusingEmail.BodyHTML);

            if(FocusingEmail.Subject == null)
            {
                FocusingEmail.Subject = "";
            }

            var subject = EscapeForJs(FocusingEmail.Subject);

            var listTo = String.Join(";", FocusingEmail.ToEmailAddress);
            Globals.ThisAddIn.container.browser.ExecuteJavaScriptAndReturnValue("CSharpLinkEmail('"
                + FocusingEmail.EntryID + "', '"
                + EscapeForJs(FocusingEmail.SenderEmailAddress) + "', '"
                + EscapeForJs(listTo) + "', '"
                + EscapeForJs(FocusingEmail.CC) + "', '"
                + EscapeForJs(FocusingEmail.BCC) + "', '"
                + subject + "', '"
                + encodeHtmlBody + "', '"
                + FocusingEmail.SentOn + "')");

            btnLinkEmail_Label = "Linked";
            btnLinkEmail_Enable = false;
            ribbon.InvalidateControl("btnLinkEmail");
            ribbon.InvalidateControl("btnLinkEmailOnRead");
        }

        #endregion Custom Button

        #region IRibbonExtensibility Members

        public string GetCustomUI(string ribbonID)
        {
            // ribbonID is ignored, so every ribbon Office asks for gets the same XML.
            return GetResourceText("Talnevia.TheRibbon.xml");
        }

        #endregion IRibbonExtensibility Members

        #region Ribbon Callbacks

        public void Ribbon_Load(Office.IRibbonUI ribbonUI)
        {
            ribbon = ribbonUI;
        }

        #endregion Ribbon Callbacks

        #region Helpers

        private static string GetResourceText(string resourceName)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            string[] resourceNames = asm.GetManifestResourceNames();
            for (int i = 0; i < resourceNames.Length; ++i)
            {
                // The match is ordinal and ignores case, and the first matching name wins; if no
                // resource matches, the method returns null.
                if (string.Compare(resourceName, resourceNames[i], StringComparison.OrdinalIgnoreCase) == 0)
                {
                    using (StreamReader resourceReader = new StreamReader(asm.GetManifestResourceStream(resourceNames[i])))
                    {
                        if (resourceReader != null)
                        {
                            return resourceReader.ReadToEnd();
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Convert.ToString turns null into "", so a missing CC or BCC becomes an empty literal.
        /// </summary>
        private static string EscapeForJs(object value)
        {
            string text = Convert.ToString(value);
            // Backslashes are doubled first so that the backslashes added by the later
            // replacements are not doubled again: O'Ne\il becomes O\'Ne\\il.
            return text.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        #endregion Helpers
    }
}
