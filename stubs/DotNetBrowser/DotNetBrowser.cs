// Stand-in for DotNetBrowser, the embedded Chromium browser (an engine and renderer, not rebuilt here).
// It fetches a page, runs its scripts with the Jint JavaScript interpreter and draws no HTML: the view shows
// the page's address and its console lines as text. Only the members that Talnevia calls.
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DotNetBrowser.Events;
using Jint;
using Jint.Native;
using Jint.Runtime.Interop;

namespace DotNetBrowser
{
    public interface BrowserFunction
    {
        JSValue invoke(params JSValue[] args);
    }

    public class JSValue
    {
        private readonly string value;

        private JSValue(string value)
        {
            this.value = value;
        }

        public static JSValue Create(string value)
        {
            return new JSValue(value);
        }

        internal static JSValue FromJs(JsValue value)
        {
            // Every value is reduced to text in this stub (null and undefined give null, the
            // number 3 gives "3"), whereas DotNetBrowser's JSValue keeps the JavaScript type.
            return new JSValue(value.IsNull() || value.IsUndefined() ? null : value.ToString());
        }

        public string GetString()
        {
            return value;
        }

        public override string ToString()
        {
            return value;
        }
    }

    public static class BrowserPreferences
    {
        internal static string[] switches = new string[0];

        public static void SetChromiumSwitches(params string[] chromiumSwitches)
        {
            switches = chromiumSwitches;
        }
    }

    public class BrowserContextParams
    {
        /// <summary>
        /// The storage directory is ignored in this stub; in DotNetBrowser the context keeps its
        /// data, such as cookies and cache, there.
        /// </summary>
        public BrowserContextParams(string storageDirectory)
        {
        }
    }

    public class BrowserContext
    {
        public BrowserContext(BrowserContextParams contextParams)
        {
        }
    }

    public static class BrowserFactory
    {
        public static Browser Create(BrowserContext context)
        {
            return new Browser();
        }
    }

    public interface BrowserView
    {
        Browser Browser { get; }
    }

    public class Browser : IDisposable
    {
        private readonly Engine engine = new Engine();
        private bool disposed;

        public string URL { get; private set; }

        public event FinishLoadingFrameHandler FinishLoadingFrameEvent;
        public event ConsoleMessageHandler ConsoleMessageEvent;

        public Browser()
        {
            var console = new Jint.Native.JsObject(engine);
            foreach (var level in new[] { "log", "info", "warn", "error", "debug" })
            {
                console.Set(level, new ClrFunction(engine, level, (self, args) =>
                {
                    Report(level.ToUpper(), string.Join(" ", args.Select(a => a.ToString())),
                        engine.Advanced.StackTrace);
                    return JsValue.Undefined;
                }));
            }
            engine.SetValue("console", console);
        }

        // Loads as a browser does, after the caller's current work, so that functions registered just after are there.
        public void LoadURL(string url)
        {
            URL = url;
            var context = SynchronizationContext.Current;
            if (context != null)
            {
                context.Post(_ => Load(url), null);
            }
            else
            {
                ThreadPool.QueueUserWorkItem(_ => Load(url));
            }
        }

        private void Load(string url)
        {
            if (disposed)
            {
                return;
            }
            try
            {
                using (var client = new WebClient())
                {
                    string html = client.DownloadString(url);
                    // Only script elements are run, in document order and in one shared Jint
                    // engine. There is no DOM, so a script that uses document or window ends in
                    // the Uncaught error report from Run, unlike in Chromium.
                    foreach (Match script in Regex.Matches(html, @"<script\b([^>]*)>([\s\S]*?)</script>", RegexOptions.IgnoreCase))
                    {
                        var src = Regex.Match(script.Groups[1].Value, "src\\s*=\\s*[\"']([^\"']+)[\"']");
                        string code = src.Success ? client.DownloadString(new Uri(new Uri(url), src.Groups[1].Value)) : script.Groups[2].Value;
                        Run(code);
                    }
                }
            }
            catch (WebException ex)
            {
                Report("ERROR", "Failed to load " + url + ": " + ex.Message, "");
            }
            FinishLoadingFrameEvent?.Invoke(this, new FinishLoadingEventArgs(url));
        }

        private JsValue Run(string code)
        {
            if (disposed)
            {
                return JsValue.Undefined;
            }
            lock (engine)
            {
                try
                {
                    return engine.Evaluate(code);
                }
                catch (Exception ex)
                {
                    Report("ERROR", "Uncaught " + ex.Message, engine.Advanced.StackTrace);
                    return JsValue.Undefined;
                }
            }
        }

        private void Report(string level, string message, string stackTrace)
        {
            var line = Regex.Match(stackTrace ?? "", @":(\d+):\d+");
            var args = new ConsoleEventArgs(level, message, line.Success ? int.Parse(line.Groups[1].Value) : 0, URL);
            Console.WriteLine("console " + level + ": " + message);
            ConsoleMessageEvent?.Invoke(this, args);
        }

        public void RegisterFunction(string name, BrowserFunction function)
        {
            lock (engine)
            {
                engine.SetValue(name, new ClrFunction(engine, name, (self, args) =>
                {
                    var result = function.invoke(args.Select(JSValue.FromJs).ToArray());
                    return result?.GetString() == null ? JsValue.Null : new JsString(result.GetString());
                }));
            }
        }

        public JSValue ExecuteJavaScriptAndReturnValue(string javaScript)
        {
            return JSValue.FromJs(Run(javaScript));
        }

        public void ExecuteJavaScript(string javaScript)
        {
            Run(javaScript);
        }

        public string GetRemoteDebuggingURL()
        {
            var port = BrowserPreferences.switches.Select(s => Regex.Match(s, @"--remote-debugging-port=(\d+)")).FirstOrDefault(m => m.Success);
            return port == null ? null : "http://localhost:" + port.Groups[1].Value + "/";
        }

        public void Dispose()
        {
            // Dispose only marks the browser so that later loads and scripts are skipped;
            // DotNetBrowser's Dispose closes the Chromium browser.
            disposed = true;
        }
    }
}

namespace DotNetBrowser.Events
{
    public delegate void FinishLoadingFrameHandler(object sender, FinishLoadingEventArgs e);

    public delegate void ConsoleMessageHandler(object sender, ConsoleEventArgs e);

    public class FinishLoadingEventArgs : EventArgs
    {
        public string ValidatedURL { get; }

        public FinishLoadingEventArgs(string url)
        {
            ValidatedURL = url;
        }
    }

    public class ConsoleEventArgs : EventArgs
    {
        public string Level { get; }
        public string Message { get; }
        public int LineNumber { get; }
        public string Source { get; }

        public ConsoleEventArgs(string level, string message, int lineNumber, string source)
        {
            Level = level;
            Message = message;
            LineNumber = lineNumber;
            Source = source;
        }
    }
}

namespace DotNetBrowser.WinForms
{
    // The view: the page's address and its console lines, as text.
    public class WinFormsBrowserView : UserControl, BrowserView
    {
        private readonly TextBox text = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };

        public Browser Browser { get; }

        public WinFormsBrowserView(Browser browser)
        {
            Browser = browser;
            Dock = DockStyle.Fill;
            Controls.Add(text);
            browser.FinishLoadingFrameEvent += (s, e) => Show(e.ValidatedURL);
            browser.ConsoleMessageEvent += (s, e) => Show(e.Level + ": " + e.Message);
        }

        private void Show(string line)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => text.AppendText(line + Environment.NewLine)));
            }
            else
            {
                text.AppendText(line + Environment.NewLine);
            }
        }
    }
}
