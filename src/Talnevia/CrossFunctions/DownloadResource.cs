 /*
  * Exposes add-in operations to page script as BrowserFunction classes. Each invoke method takes
  * JSValue arguments and answers with a JSValue string, which is empty when there is nothing to
  * return. Most of these methods read their first argument as a JSON object through ParamFormater.
  * They reach Outlook through Globals.ThisAddIn and the ribbon through ObjectHandler.theRibbon.
  * They share static state in FocusingEmail, FocusingSummary and TemporaryData, so a value one
  * call sets is what a later call reads.
  */
 using DotNetBrowser;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Talnevia.Utils;
using Newtonsoft.Json.Linq;
using Talnevia.MessageObjects;
using Microsoft.Office.Interop.Outlook;

namespace Talnevia.CrossFunctions
{
    public class DownloadResource : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            // Each option is checked for its JSON type and ignored when it is absent or of another
            // type: version accepts a string or an integer (7 becomes "7"), useCache accepts only
            // a boolean, and files accepts only an array of strings.
            JObject input = ParamFormater.format(args);
            var files = input.GetValue("files");
            var versionToken = input.GetValue("version");
            var useCacheToken = input.GetValue("useCache");
            List<string> urls = new List<string>();
            string version = "";
            bool useCaching = true;
            string codeScriptString = "";

            if (versionToken != null)
            {
                if(versionToken.Type == JTokenType.String || versionToken.Type == JTokenType.Integer)
                {
                    version = versionToken.ToString();
                }
            }

            if (useCacheToken != null && useCacheToken.Type == JTokenType.Boolean){
                useCaching = bool.Parse(useCacheToken.ToString());
            }

            if (files != null && files.Type == JTokenType.Array)
            {
                urls = files.ToObject<List<string>>();
            }

            // With no files the downloader is not called and the page gets an empty string;
            // otherwise it gets the downloaded scripts joined into one string.
            if (urls.Count > 0)
            {
                codeScriptString = ResourceDownloader.multipleDownload(urls, version, useCaching);
            }

            return JSValue.Create(codeScriptString);
        }
    }


    public class GetJStorage : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            // Only a missing file is caught and turned into an empty string; any other read error
            // propagates to the caller.
            var storagePath = AppData.getJStorageDir();
            try
            {
                return JSValue.Create(File.ReadAllText(storagePath));
            }
            catch (FileNotFoundException ex)
            {
                Logger.write("File Not Found while reading JStorage");
                return JSValue.Create("");
            }
            
        }
    }

    public class SaveJStorage : BrowserFunction
    {
        /// <summary>
        /// The first argument replaces the whole storage file. On success the same text is echoed
        /// back; on any exception an empty string is returned instead.
        /// </summary>
        public JSValue invoke(params JSValue[] args)
        {
            string content = args[0].GetString();
            var storagePath = AppData.getJStorageDir();
            try
            {
                File.WriteAllText(storagePath, content);
                return JSValue.Create(content);
            }
            catch (System.Exception ex)
            {
                Logger.write("File Not Found while reading JStorage");
                return JSValue.Create("");
            }
        }
    }

    public class OpenALink : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            string url = args[0].GetString();
            Uri target;
            // Only absolute http, https or mailto URIs reach Process.Start. Relative text such as
            // "/help", or any other scheme such as file, is only logged.
            if (Uri.TryCreate(url, UriKind.Absolute, out target)
                && (target.Scheme == Uri.UriSchemeHttp
                    || target.Scheme == Uri.UriSchemeHttps
                    || target.Scheme == Uri.UriSchemeMailto))
            {
                System.Diagnostics.Process.Start(target.AbsoluteUri);
            }
            else
            {
                Logger.write("Link not opened: " + url);
            }
            return JSValue.Create("");

        }
    }

    public class SendEmailTo : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            string email = args[0].GetString();
            // The dynamic result of CreateItem becomes a MailItem. The message is addressed to the
            // first argument, set to low importance and shown without blocking, so nothing is sent
            // until the user acts.
            MailItem mailItem = Globals.ThisAddIn.Application.Application.CreateItem(OlItemType.olMailItem);
            mailItem.To = email;
            mailItem.Importance = OlImportance.olImportanceLow;
            mailItem.Display(false);
            return JSValue.Create("");
        }
    }

    public class UpdateLinkEmailButton : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            JObject paramData = ParamFormater.format(args);
            var isExist = paramData.GetValue("emailExist");
            // The linked branch runs only when the token's text is exactly "true"; any other value
            // re-enables the one-click button. In both cases both link buttons are made visible.
            if(isExist.ToString() == "true"){
                ObjectHandler.theRibbon.btnLinkEmail_SetLabel("Linked");
                ObjectHandler.theRibbon.btnLinkEmail_SetEnable(false);
            }
            else
            {
                ObjectHandler.theRibbon.btnLinkEmail_SetLabel("One-Click Email");
                ObjectHandler.theRibbon.btnLinkEmail_SetEnable(true);
            }
            ObjectHandler.theRibbon.btnLinkEmail_SetVisible(true);
            ObjectHandler.theRibbon.btnAdvancedLinkEmail_SetVisible(true);
            return JSValue.Create("");
        }
    }

    public class UpdateSummaryData : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            JObject paramData = ParamFormater.format(args);
            // All four keys must be present, because each value is read with ToString. The values
            // replace the summary kept in FocusingSummary for later calls.
            var type = paramData.GetValue("summaryType").ToString();
            var id = paramData.GetValue("summaryID").ToString();
            var first = paramData.GetValue("firstName").ToString();
            var last = paramData.GetValue("lastName").ToString();
            FocusingSummary.SummaryType = type;
            FocusingSummary.SummaryId = id;
            FocusingSummary.FirstName = first;
            FocusingSummary.LastName = last;
            return JSValue.Create("");
        }
    }

    public class HideLinkEmailBtn : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            return JSValue.Create("");
        }
    }

    public class GetCurrentEmailID : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            return JSValue.Create(FocusingEmail.EntryID);
        }
    }

    public class FreezePersonLock : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            // Clears the shared person-check lock flag and ignores any arguments.
            TemporaryData.personCheckIsLock = false;
            return JSValue.Create("");
        }
    }

    public class MarkEmailLookup : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            FocusingEmail.IsLookedUp = true;
            return JSValue.Create("");
        }
    }
    
    public class GetAddinVersion:BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            string version = AppData.getAddinVersion();
            // A null version is reported as "-1", so the page always receives a string.
            if (version == null)
            {
                version = "-1";
            }
            return JSValue.Create(version);
        }
    }

    public class CloseAdvancedLink:BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            // Closes the advanced link window only when one is recorded; otherwise the call does
            // nothing.
            if(FocusingEmail.OpenningAdvancedLink!=null)
                FocusingEmail.OpenningAdvancedLink.CloseMe();
            return JSValue.Create("");
        }
    }
    /// <summary>
    /// One element of the JSON array that DownloadAttachment returns. Json.NET writes Content as
    /// base64 text, and Code, Type and FileIndex echo the parts of the requested code.
    /// </summary>
    public class AttachmentData { 
        public string Code { get; set; }
        public byte[] Content { get; set; }
        public string Type { get; set; }
        public string FileIndex { get; set; }
    }
    public class DownloadAttachment : BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            JObject paramData = ParamFormater.format(args);
            var codes = paramData.GetValue("codes");
            List<string> codeList = new List<string>();
            if (codes != null && codes.Type == JTokenType.Array)
            {
                codeList = codes.ToObject<List<string>>();
            }
            List<AttachmentData> result = new List<AttachmentData>();
            // Only the first selected item is examined (Outlook collections start at 1), and only
            // when it is a mail item with attachments; otherwise the result stays empty.
            Selection mySelection = Globals.ThisAddIn.Application.ActiveExplorer().Selection;
            if (mySelection.Count > 0)
            {
                MailItem mymail = mySelection[1] as MailItem;
                if (mymail != null && mymail.Attachments.Count > 0)
                {
                    foreach (string code in codeList)
                    {
                        // A code needs at least three parts. For example,
                        // "a.pdf<####>2048<====>pdf<====>3" gives "a.pdf<####>2048", "pdf" and
                        // "3", and it matches an attachment named a.pdf with a size of 2048.
                        string[] codeLinks = code.Split(new string[] { "<====>" } , StringSplitOptions.None);
                        string attachmentCode = codeLinks.First();
                        string attachmentType = codeLinks[1];
                        string idx = codeLinks[2];
                        foreach (Microsoft.Office.Interop.Outlook.Attachment mya in mymail.Attachments)
                        {
                            // Every attachment with the same name and size matches, so one code
                            // can add several entries.
                            if (mya.FileName + "<####>" + mya.Size == attachmentCode)
                            {
                                // The attachment's binary content is read by schema name through
                                // the property accessor and stored as the Content bytes.
                                dynamic p = mya.PropertyAccessor.GetProperty("http://schemas.microsoft.com/mapi/proptag/0x37010102");
                                result.Add(new AttachmentData()
                                {
                                    Type = attachmentType,
                                    Code = attachmentCode,
                                    Content = p,
                                    FileIndex = idx
                                });
                            }
                        }
                    }
                }
            }
            //Prevent Empty Object when no match
            string resultString = "";
            // When nothing matches, the page gets an empty string rather than an empty JSON array.
            if (result.Count > 0) {
                resultString = JsonConvert.SerializeObject(result.ToArray());
            }
            
            return JSValue.Create(resultString);
        }

    }

    public class AdvanceEmailSetContent:BrowserFunction
    {
        public JSValue invoke(params JSValue[] args)
        {
            // Asks the advanced link window recorded in FocusingEmail to set its email content, so
            // that window must already be open.
            FocusingEmail.OpenningAdvancedLink.setEmailContent();
            return JSValue.Create("");
        }
    }
}
