/*
 * Sets up one environment shared by all test classes in the "Outlook" collection, with test
 * parallelization turned off so tests run one at a time against one window and one browser. The
 * constructor points the config home at a new temporary folder, starts an HTTP listener at BaseUrl
 * with a background thread answering requests, and redirects console output into Output before
 * starting the window from mailbox.json. It then waits until the browser reports ready. Dispose
 * stops the listener.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Talnevia.Tests
{
    // Serves the CRM page stand-ins of stubs/web, and scripts that count their downloads, at the tests' baseUrl;
    // keeps the add-in's app data in a folder of its own; starts the add-in in the Outlook stand-in.
    [CollectionDefinition("Outlook")]
    public class OutlookCollection : ICollectionFixture<OutlookFixture>
    {
    }

    public class OutlookFixture : IDisposable
    {
        /// <summary>
        /// HttpListener only accepts prefixes ending in "/"; tests also append page and script
        /// paths directly to this value.
        /// </summary>
        public static readonly string BaseUrl = ConfigurationManager.AppSettings["baseUrl"];
        public readonly string AppDataDir;
        /// <summary>
        /// Request counts are keyed by path without the query string. The serving thread and the
        /// tests both use this dictionary, so access is locked.
        /// </summary>
        public readonly Dictionary<string, int> Downloads = new Dictionary<string, int>();
        public readonly TalneviaContainer Container;
        public readonly Outlook.MainWindow Window;
        public readonly StringWriter Output = new StringWriter();
        private readonly HttpListener listener = new HttpListener();

        public OutlookFixture()
        {
            // A fresh GUID-named home gives each run empty app data. AppDataDir is the "Talnevia"
            // folder under it, where the panel tests look for cache, log and storage files.
            var home = Path.Combine(Path.GetTempPath(), "talnevia-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            AppDataDir = Path.Combine(home, "Talnevia");
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            // Output is redirected before the window starts, so startup output is captured too.
            Console.SetOut(Output);
            Window = Outlook.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "mailbox.json"));
            Window.Show();
            Container = Globals.ThisAddIn.container;
            WaitFor(() => Container.browserIsReady);
        }

        private void Serve()
        {
            // The stubs/web folder is found by going five levels up from the test binaries'
            // directory.
            var web = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/web");
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath.TrimStart('/');
                byte[] body;
                lock (Downloads)
                {
                    // Example: the first request for scripts/a.js?av=1 counts 1 and returns "//
                    // scripts/a.js?av=1 #1". A later request for a.js?av=2 shares the same key, so
                    // it returns "#2".
                    Downloads[path] = Downloads.TryGetValue(path, out var count) ? count + 1 : 1;
                    body = path.StartsWith("scripts/")
                        ? Encoding.UTF8.GetBytes("// " + path + context.Request.Url.Query + " #" + Downloads[path] + "\n")
                        : File.ReadAllBytes(Path.Combine(web, path));
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        public string Run(string script)
        {
            // Runs the script in the panel's browser and returns the result as a string.
            return Container.browser.ExecuteJavaScriptAndReturnValue(script).GetString();
        }

        public Outlook.Mail Mail(int index)
        {
            // The main window's only ListBox holds the mails in mailbox order.
            return (Outlook.Mail)Window.Controls.OfType<ListBox>().Single().Items[index];
        }

        // A click on a window's button, as the user makes it.
        public static void Click(Control window, string name)
        {
            var button = window.Controls.Find(name, true).Single();
            // Calls the protected OnClick through reflection, which raises the control's Click
            // event directly.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        public static void WaitFor(Func<bool> condition)
        {
            // Waits up to 20 seconds, pumping UI messages between checks so browser and window
            // callbacks can run on this thread. The final assert re-checks the condition, so a
            // timeout fails the test.
            var until = DateTime.Now.AddSeconds(20);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(condition());
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}
