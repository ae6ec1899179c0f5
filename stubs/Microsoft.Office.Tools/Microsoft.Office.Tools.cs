// Stand-in for the Visual Studio Tools for Office runtime (Microsoft.Office.Tools), the loader by which Office
// hosts an add-in. Only what Talnevia's add-in calls, plus the calls by which a host starts and stops an add-in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;

namespace Microsoft.Office.Tools
{
    public class CustomTaskPane
    {
        private bool visible;

        public UserControl Control { get; }
        public string Title { get; }
        /// <summary>
        /// The restriction is only stored in this stub; in Office it limits where the user can dock
        /// the pane.
        /// </summary>
        public MsoCTPDockPositionRestrict DockPositionRestrict { get; set; }
        public int Width { get; set; } = 300;

        public event EventHandler VisibleChanged;

        public CustomTaskPane(UserControl control, string title)
        {
            Control = control;
            Title = title;
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                VisibleChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class CustomTaskPaneCollection : Collection<CustomTaskPane>, IDisposable
    {
        public CustomTaskPane Add(UserControl control, string title)
        {
            var pane = new CustomTaskPane(control, title);
            Add(pane);
            return pane;
        }

        public void Dispose()
        {
            foreach (var pane in this)
            {
                pane.Control.Dispose();
            }
            Clear();
        }
    }
}

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonFactory
    {
    }

    public class RibbonCollectionBase
    {
        public RibbonCollectionBase(RibbonFactory factory)
        {
        }
    }
}

namespace Microsoft.Office.Tools.Outlook
{
    public interface IFormRegion
    {
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list) : base(list)
        {
        }
    }

    public class Factory
    {
        // The task panes that the add-in made, for the host to show.
        public CustomTaskPaneCollection CustomTaskPanes { get; private set; }

        public Ribbon.RibbonFactory GetRibbonFactory()
        {
            return new Ribbon.RibbonFactory();
        }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, object hostContext, string primaryCookie, string identifier, object containerComponent)
        {
            return CustomTaskPanes = new CustomTaskPaneCollection();
        }
    }

    public abstract class OutlookAddInBase
    {
        private readonly IServiceProvider serviceProvider;

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            this.serviceProvider = serviceProvider;
        }

        // The host's calls: load the add-in with its own settings file, start it, take its ribbon, stop it.
        public static OutlookAddInBase Load(string assemblyPath, Factory factory, IServiceProvider host)
        {
            // Mono reads the settings file from the domain's own setup, not from APP_CONFIG_FILE.
            AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", assemblyPath + ".config");
            var setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(AppDomain.CurrentDomain);
            if (setup != null)
            {
                ((AppDomainSetup)setup).ConfigurationFile = assemblyPath + ".config";
            }
            var type = Assembly.LoadFrom(assemblyPath).GetTypes().First(t => t.IsSubclassOf(typeof(OutlookAddInBase)));
            return (OutlookAddInBase)Activator.CreateInstance(type, factory, host);
        }

        public void Start()
        {
            Initialize();
            FinishInitialization();
        }

        public IRibbonExtensibility GetRibbonExtensibility()
        {
            return CreateRibbonExtensibilityObject();
        }

        public void Stop()
        {
            OnShutdown();
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        protected virtual IRibbonExtensibility CreateRibbonExtensibilityObject()
        {
            return null;
        }

        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)serviceProvider.GetService(type);
        }

        public IList<IFormRegion> GetFormRegions()
        {
            return new List<IFormRegion>();
        }

        public object GetFormRegions(object window, Type formRegionCollectionType)
        {
            return Activator.CreateInstance(formRegionCollectionType, GetFormRegions());
        }
    }
}
