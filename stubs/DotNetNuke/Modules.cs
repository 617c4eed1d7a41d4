// Stand-in for the DotNetNuke platform: the module base classes, module settings and actions.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;

namespace DotNetNuke.Entities.Modules
{
    public class PortalModuleBase : UserControl
    {
        private int nextActionId = -1;

        /// <summary>Set by the host page, as DNN sets them from its database.</summary>
        public int ModuleId { get; set; }
        public int TabModuleId { get; set; }

        /// <summary>The module's settings merged with its tab-module settings; the tab-module value wins.</summary>
        public Hashtable Settings
        {
            get
            {
                var settings = ModuleController.GetSettings(ModuleController.ModuleSettings, ModuleId);
                foreach (DictionaryEntry setting in ModuleController.GetSettings(ModuleController.TabModuleSettings, TabModuleId))
                    settings[setting.Key] = setting.Value;
                return settings;
            }
        }

        public string ControlPath
        {
            get { return TemplateSourceDirectory + "/"; }
        }

        public string LocalResourceFile
        {
            get { return ControlPath + "App_LocalResources/" + Path.GetFileName(AppRelativeVirtualPath); }
        }

        public string EditUrl()
        {
            // Builds a plain query-string link on the current path, whereas DNN's EditUrl goes
            // through its navigation URL builder and can give a friendly URL instead.
            return Request.Path + "?ctl=Edit&mid=" + ModuleId;
        }

        public int GetNextActionID()
        {
            return ++nextActionId;
        }
    }

    public class ModuleSettingsBase : PortalModuleBase
    {
        public virtual void LoadSettings()
        {
        }

        public virtual void UpdateSettings()
        {
        }
    }

    public interface IActionable
    {
        ModuleActionCollection ModuleActions { get; }
    }

    /// <summary>Keeps the settings in memory, where DNN keeps them in its database.</summary>
    public class ModuleController
    {
        internal static readonly Dictionary<int, Hashtable> ModuleSettings = new Dictionary<int, Hashtable>();
        internal static readonly Dictionary<int, Hashtable> TabModuleSettings = new Dictionary<int, Hashtable>();

        internal static Hashtable GetSettings(Dictionary<int, Hashtable> store, int id)
        {
            lock (store)
                return store.ContainsKey(id) ? new Hashtable(store[id]) : new Hashtable();
        }

        private static void Update(Dictionary<int, Hashtable> store, int id, string settingName, string settingValue)
        {
            lock (store)
            {
                if (!store.ContainsKey(id))
                    store[id] = new Hashtable();
                store[id][settingName] = settingValue;
            }
        }

        public void UpdateModuleSetting(int moduleId, string settingName, string settingValue)
        {
            Update(ModuleSettings, moduleId, settingName, settingValue);
        }

        public void UpdateTabModuleSetting(int tabModuleId, string settingName, string settingValue)
        {
            Update(TabModuleSettings, tabModuleId, settingName, settingValue);
        }
    }
}

namespace DotNetNuke.Entities.Modules.Actions
{
    public class ModuleAction
    {
        public int ID;
        public string Title, CommandName, CommandArgument, Icon, Url;
        public bool UseActionEvent, Visible, NewWindow;
        public SecurityAccessLevel Secure;
    }

    public class ModuleActionCollection : List<ModuleAction>
    {
        public ModuleAction Add(int id, string title, string cmdName, string cmdArg, string icon, string url, bool useActionEvent, SecurityAccessLevel secure, bool visible, bool newWindow)
        {
            var action = new ModuleAction { ID = id, Title = title, CommandName = cmdName, CommandArgument = cmdArg, Icon = icon, Url = url, UseActionEvent = useActionEvent, Secure = secure, Visible = visible, NewWindow = newWindow };
            Add(action);
            return action;
        }
    }
}

namespace DotNetNuke.Entities.Modules.Communications
{
    /// <summary>
    /// Declares nothing in this stub, unlike DNN, where the interface has the ModuleCommunication
    /// event that modules raise to pass messages to each other.
    /// </summary>
    public interface IModuleCommunicator
    {
    }
}
