/*
 * Calls the functions the panel exposes to its page (DownloadResource, GetJStorage, SaveJStorage,
 * OpenALink, GetAddinVersion) through script run by the fixture. It checks their return values,
 * the files under AppDataDir, and lines in log.txt. Because the fixture's server stamps each
 * script with its request count, an unchanged count shows a result came from the cache rather than
 * a new download.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Talnevia.Tests
{
    // The panel's own jobs, driven as the page drives them: script run in the panel's browser.
    [Collection("Outlook")]
    public class PanelTests
    {
        private readonly OutlookFixture panel;

        public PanelTests(OutlookFixture panel)
        {
            this.panel = panel;
        }

        [Fact]
        public void PanelLoadsTheConfiguredPageAndMakesItsAppData()
        {
            Assert.Equal(OutlookFixture.BaseUrl + "outlook-container-index.html", panel.Container.browser.URL);
            Assert.Equal("function", panel.Run("typeof CSharpLinkEmail"));
            Assert.True(Talnevia.MessageObjects.ObjectHandler.taskPane.Visible);
            // Each ribbon button must appear exactly once in the main window.
            Assert.All(new[] { "btnToggleCorr", "btnLinkEmail", "btnAdvancedLinkEmail", "btnLinkAndSend" }, id => Assert.Single(panel.Window.Controls.Find(id, true)));
            Assert.True(Directory.Exists(Path.Combine(panel.AppDataDir, "cache")));
            Assert.True(File.Exists(Path.Combine(panel.AppDataDir, "log.txt")));
            Assert.Null(panel.Container.browser.GetRemoteDebuggingURL());
        }

        [Fact]
        public void ScriptsAreCachedPerVersionUnlessThePageAsksForNone()
        {
            // Builds the JSON argument for the page call, lowercasing useCache so it is a
            // JavaScript boolean literal.
            Func<string, bool, string> download = (version, useCache) => panel.Run("DownloadResource(JSON.stringify({ files: ['scripts/a.js', 'scripts/b.js'], version: '"
                + version + "', useCache: " + useCache.ToString().ToLower() + " }))");
            var cacheDir = Path.Combine(panel.AppDataDir, "cache");

            Assert.Equal("// scripts/a.js?av=1 #1\n// scripts/b.js?av=1 #1\n", download("1", true));
            // The same version again returns "#1" for both files, so no request reached the server
            // and the text came from the cache.
            Assert.Equal("// scripts/a.js?av=1 #1\n// scripts/b.js?av=1 #1\n", download("1", true));
            // A new version is downloaded again, with the version sent as the "av" query value.
            Assert.Equal("// scripts/a.js?av=2 #2\n// scripts/b.js?av=2 #2\n", download("2", true));
            // Only one cache file is left, and its name ends in "_2"; caching version 2 replaced
            // version 1's file.
            Assert.Equal(new[] { "_2" }, Directory.GetFiles(cacheDir).Select(f => f.Substring(f.LastIndexOf('_'))));
            // With useCache false, version 2 is fetched again ("#3") even though it is cached.
            Assert.Equal("// scripts/a.js?av=2 #3\n// scripts/b.js?av=2 #3\n", download("2", false));
            Assert.Equal("// scripts/a.js?av=3 #4\n// scripts/b.js?av=3 #4\n", download("3", false));
            // Downloads with useCache false leave the number of cache files at one.
            Assert.Single(Directory.GetFiles(cacheDir));
        }

        [Fact]
        public void ScriptAddressesKeepTheirQueryAndFailuresAreLoggedAndNotCached()
        {
            // A relative path with its own query, an absolute address under BaseUrl, and an
            // address on port 1 that cannot be reached.
            var script = panel.Run("DownloadResource(JSON.stringify({ files: ['scripts/c.js?lang=en', '" + OutlookFixture.BaseUrl
                + "scripts/d.js', 'http://localhost:1/e.js'], version: 7, useCache: false }))");

            // "av" is added with "&" when a query is already present. The absolute address is
            // counted under the same path as a relative one, and the failed file is left out of
            // the result.
            Assert.Equal("// scripts/c.js?lang=en&av=7 #1\n// scripts/d.js?av=7 #1\n", script);
            Assert.Contains("Can not download http://localhost:1/e.js?av=7#av=", File.ReadAllText(Path.Combine(panel.AppDataDir, "log.txt")));

            // useCache is omitted here. Because one file fails, the result is not cached, so the
            // second call fetches f.js again and its count moves to 2.
            var failing = "DownloadResource(JSON.stringify({ files: ['scripts/f.js', 'http://localhost:1/e.js'], version: 8 }))";
            Assert.Equal("// scripts/f.js?av=8 #1\n", panel.Run(failing));
            Assert.Equal("// scripts/f.js?av=8 #2\n", panel.Run(failing));
        }

        [Fact]
        public void StorageReadsEmptyWhenNothingWasSaved()
        {
            File.Delete(Path.Combine(panel.AppDataDir, "userdata.json"));

            // With no userdata.json, the function returns an empty string and writes a log line.
            Assert.Equal("", panel.Run("GetJStorage()"));
            Assert.Contains("File Not Found while reading JStorage", File.ReadAllText(Path.Combine(panel.AppDataDir, "log.txt")));
        }

        [Fact]
        public void StorageIsSavedAndReadBack()
        {
            // The stored text is written to userdata.json exactly as given and read back
            // unchanged.
            panel.Run("SaveJStorage(JSON.stringify({ note: 'kept' }))");
            Assert.Equal("{\"note\":\"kept\"}", panel.Run("GetJStorage()"));
            Assert.Equal("{\"note\":\"kept\"}", File.ReadAllText(Path.Combine(panel.AppDataDir, "userdata.json")));
        }

        [Fact]
        public void OnlyWebAndMailLinksAreOpened()
        {
            // Of these five links, only the http, https and mailto ones are opened; the other two
            // are logged as not opened.
            foreach (var link in new[] { "http://crm.test/a", "https://crm.test/b", "mailto:ann@crm.test", "file:///etc/passwd", "javascript:alert(1)" })
            {
                panel.Run("OpenALink('" + link + "')");
            }

            var refused = File.ReadAllLines(Path.Combine(panel.AppDataDir, "log.txt")).Where(l => l.Contains("Link not opened"));
            // The text after the first ": " on each refused line is the link itself.
            Assert.Equal(new[] { "file:///etc/passwd", "javascript:alert(1)" }, refused.Select(l => l.Substring(l.IndexOf(": ") + 2)));
        }

        [Fact]
        public void VersionIsTheSetting()
        {
            Assert.Equal("2.5.0", panel.Run("GetAddinVersion()"));
        }
    }
}
