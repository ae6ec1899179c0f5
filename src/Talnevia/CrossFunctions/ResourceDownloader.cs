using Talnevia.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;

namespace Talnevia.CrossFunctions
{
    public class ResourceDownloader
    {
        private static List<string> prepareUrl(List<string> urlList,string version) {
            if(urlList.Count == 0)
            {
                return new List<string>();
            }
            List<string> result = new List<string>();
            foreach(string url in urlList)
            {
                string newUrl = url;
                //If the url is something like "/Scripts/A.js"
                if (!url.StartsWith("http"))
                {
                    newUrl = AppData.getBaseUrl() + url;
                }
                //If version exist, add to url
                if (version != ""){
                    //if url contains '?' ,
                    if(url.IndexOf("?") != -1)
                    {
                        newUrl = newUrl + "&av=" + version;
                    }else
                    {
                        newUrl = newUrl + "?av=" + version;
                    }
                }
                result.Add(newUrl);
            }
            return result;
        }

        private static string addVersion(string url="", string version=""){
            if(url == "")
            {
                return "";
            }
            //If version exist, add to url
            if (version != "")
            {
                //if url contains '?' ,
                if (url.IndexOf("?") != -1)
                {
                    url = url + "&av=" + version;
                }
                else
                {
                    url = url + "?av=" + version;
                }
            }
            return url;
        }

        public static string multipleDownload(List<string> scripts, string version, bool useCache = true)
        {


            List<string> urls = ResourceDownloader.prepareUrl(scripts, version);
            string webContent = "";
            using WebClient client = new WebClient();
            //If development mode:
            //-> not use caching
            //-> not care if resource version is specified
            if(AppData.getEnvironment() == "dev" || !useCache)
            {
                foreach (string url in urls) {
                    //Append Random Tag to bypass caching resource
                    string latestUrl = url + "#av=" + Utility.randomString(6);
                    Logger.write("Download without cache " + latestUrl);
                    try
                    {
                        string oneScriptContent = client.DownloadString(latestUrl);
                        webContent = webContent + oneScriptContent;
                    }
                    catch (WebException ex)
                    {
                        Logger.write("Can not download " + latestUrl);
                    }
                }
                return webContent;
            }


            //If deployment mode:
            //-> Caching resource
            //-> Only download if version does not match
            string urlKey = Utility.md5(string.Join("_", scripts));
            //We pass to make unique key used for versioning the data
            urlKey = urlKey + "_" + version;

            //Save File To The Disk ===> USE SHARED CACHE STORAGE 
            if (AppCaching.has(urlKey))
            {
                string cachedResource = AppCaching.read(urlKey);
                Logger.write("Download from cache " + urlKey + "#" + version);
                return cachedResource;
            }
            bool downloadFailed = false;
            foreach (string url in urls)
            {
                //Append Random Tag to bypass caching resource
                string latestUrl = url + "#av=" + Utility.randomString(6);
                Logger.write("Download without cache " + latestUrl);
                try
                {
                    string oneScriptContent = client.DownloadString(latestUrl);
                    webContent = webContent + oneScriptContent;
                }
                catch (WebException ex)
                {
                    Logger.write("Can not download " + latestUrl);
                    downloadFailed = true;
                }
            }
            //Save Using MD5 Hash Name, only when every script was downloaded
            if (!downloadFailed)
            {
                AppCaching.saveVersion(version, urlKey, webContent);
            }
            

            return webContent;
        }
    }
}
