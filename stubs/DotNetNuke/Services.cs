// Stands in for DotNetNuke (the host that loads the module): navigation, localization, event log and AJAX services.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Xml;

namespace DotNetNuke.Common
{
    public static class Globals
    {
        public static string NavigateURL(string controlKey, params string[] additionalParameters)
        {
            return NavigateURL(-1, controlKey, additionalParameters);
        }

        /// <summary>The current page's URL with each "key=value" as a query parameter (the example hosts a single tab).</summary>
        public static string NavigateURL(int tabId, string controlKey, params string[] additionalParameters)
        {
            var query = new List<string>();
            if (!string.IsNullOrEmpty(controlKey)) query.Add("ctl=" + controlKey);
            query.AddRange(additionalParameters.Where(p => !string.IsNullOrEmpty(p)));
            string path = HttpContext.Current.Request.Path;
            return query.Count == 0 ? path : path + "?" + string.Join("&", query);
        }

        public static string AddHTTP(string url)
        {
            return url.Contains("://") ? url : "http://" + url;
        }
    }
}

namespace DotNetNuke.Services.Url.FriendlyUrl
{
    using DotNetNuke.Entities.Tabs;

    public class FriendlyUrlProvider
    {
        public static FriendlyUrlProvider Instance() { return new FriendlyUrlProvider(); }

        public string FriendlyUrl(TabInfo tab, string path)
        {
            return DotNetNuke.Common.Globals.NavigateURL(tab.TabID, "", path);
        }
    }
}

namespace DotNetNuke.Services.Localization
{
    /// <summary>Reads {root}App_LocalResources/SharedResources[.culture].resx, where root is a folder the module names.</summary>
    public class Localization
    {
        public static string SystemLocale { get { return "en-US"; } }

        /// <summary>
        /// portalId is ignored here: the count comes from the semicolon-separated Languages app
        /// setting, not from the portal's enabled languages as in DotNetNuke.
        /// </summary>
        public static int ActiveLanguagesByPortalID(int portalId)
        {
            return ("" + ConfigurationManager.AppSettings["Languages"]).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        public static string GetString(string key, string resourceRoot)
        {
            string folder = resourceRoot.Replace('\\', '/').TrimEnd('/') + "/App_LocalResources/SharedResources";
            foreach (string file in new[] { folder + "." + Thread.CurrentThread.CurrentUICulture.Name + ".resx", folder + ".resx" })
            {
                string value;
                if (ResourceFiles.GetOrAdd(HttpContext.Current.Server.MapPath(file), ReadResourceFile).TryGetValue(key, out value)) return value;
            }
            return null;
        }

        // each .resx is read once: its values by name, none when the file is absent
        private static readonly ConcurrentDictionary<string, Dictionary<string, string>> ResourceFiles = new ConcurrentDictionary<string, Dictionary<string, string>>();

        private static Dictionary<string, string> ReadResourceFile(string path)
        {
            var values = new Dictionary<string, string>();
            if (!File.Exists(path)) return values;
            var doc = new XmlDocument();
            doc.Load(path);
            foreach (XmlNode data in doc.SelectNodes("/root/data"))
            {
                values[data.Attributes["name"].Value] = data.SelectSingleNode("value").InnerText;
            }
            return values;
        }
    }
}

namespace DotNetNuke.Services.Log.EventLog
{
    /// <summary>Appends each entry to App_Data/EventLog.txt under the application's folder.</summary>
    public class EventLogController
    {
        public enum EventLogType { ADMIN_ALERT }

        public static string LogFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "EventLog.txt"); }
        }

        /// <summary>
        /// Appends to a text file here, where DotNetNuke keeps entries in its database event log.
        /// </summary>
        public void AddLog(string name, string value, EventLogType logType)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            File.AppendAllText(LogFile, string.Format(CultureInfo.InvariantCulture, "{0:u} {1} {2}: {3}{4}", DateTime.UtcNow, logType, name, value, Environment.NewLine));
        }
    }
}

namespace DotNetNuke.Framework
{
    public class AJAX
    {
        /// <summary>
        /// Always true in this stub, whereas DotNetNuke checks whether ASP.NET AJAX is available.
        /// </summary>
        public static bool IsInstalled() { return true; }

        public static void RegisterScriptManager()
        {
            var page = HttpContext.Current.Handler as Page;
            if (page != null && page.Form != null && ScriptManager.GetCurrent(page) == null)
                page.Form.Controls.AddAt(0, new ScriptManager());
        }
    }
}
