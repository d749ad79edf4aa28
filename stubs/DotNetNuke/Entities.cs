// Stands in for DotNetNuke (the host that loads the module): a plain stand-in written from the module's calls.
// Users, roles and enabled languages come from the host's web.config appSettings:
//   "User.{id}" = "Display Name|Role;Role", "SuperUsers" = "id;id", "Role.{id}" = "Role Name|isPublic", "Languages" = "en-US;de-DE".
using System;
using System.Configuration;
using System.Web.UI;

namespace DotNetNuke { internal class NamespaceMarker { } }
namespace DotNetNuke.Common.Lists { internal class NamespaceMarker { } }
namespace DotNetNuke.Common.Utilities { internal class NamespaceMarker { } }
namespace DotNetNuke.Entities { internal class NamespaceMarker { } }
namespace DotNetNuke.Entities.Internal { internal class NamespaceMarker { } }
namespace DotNetNuke.Entities.Modules.Actions { internal class NamespaceMarker { } }
namespace DotNetNuke.Entities.Users.Social { internal class NamespaceMarker { } }
namespace DotNetNuke.Security.Permissions { internal class NamespaceMarker { } }
namespace DotNetNuke.Services.Exceptions { internal class NamespaceMarker { } }
namespace DotNetNuke.Services.FileSystem { internal class NamespaceMarker { } }
namespace DotNetNuke.Services.Search { internal class NamespaceMarker { } }

namespace DotNetNuke.Entities.Modules
{
    using DotNetNuke.Entities.Portals;
    using DotNetNuke.Entities.Users;

    /// <summary>A module control: the host sets module, tab, portal and the current user before it joins the page.</summary>
    public class PortalModuleBase : UserControl
    {
        public int ModuleId { get; set; }
        public int TabId { get; set; }
        public int PortalId { get; set; }
        public UserInfo UserInfo { get; set; } = new UserInfo();
        public int UserId { get { return UserInfo.UserID; } }
        public PortalSettings PortalSettings { get; set; } = new PortalSettings();
        public string ControlPath { get { return TemplateSourceDirectory + "/"; } }
    }
}

namespace DotNetNuke.Entities.Portals
{
    public class PortalSettings
    {
        public string AdministratorRoleName { get; set; } = "Administrators";
        public string HomeDirectory { get; set; } = "/Portals/0/";
        public string HomeDirectoryMapPath { get; set; }
    }
}

namespace DotNetNuke.Entities.Users
{
    /// <summary>A user; UserID -1 is the anonymous visitor.</summary>
    public class UserInfo
    {
        public int UserID { get; set; } = -1;
        public string DisplayName { get; set; } = "";
        public bool IsSuperUser { get; set; }
        public string[] Roles { get; set; } = new string[0];

        public bool IsInRole(string role)
        {
            return Array.Exists(Roles, r => string.Equals(r, role, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class UserController
    {
        /// <summary>The registered user, or null when the host has no such user.</summary>
        public UserInfo GetUser(int portalId, int userId)
        {
            string entry = ConfigurationManager.AppSettings["User." + userId];
            if (entry == null) return null;
            string[] parts = entry.Split('|');
            return new UserInfo
            {
                UserID = userId,
                DisplayName = parts[0],
                Roles = parts.Length > 1 ? parts[1].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0],
                IsSuperUser = Array.IndexOf(("" + ConfigurationManager.AppSettings["SuperUsers"]).Split(';'), userId.ToString()) >= 0
            };
        }
    }
}

namespace DotNetNuke.Security.Roles
{
    public class RoleInfo
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
        public bool IsPublic { get; set; }
    }

    public class RoleController
    {
        /// <summary>The registered role, or null when the host has no such role.</summary>
        public RoleInfo GetRole(int roleId, int portalId)
        {
            string entry = ConfigurationManager.AppSettings["Role." + roleId];
            if (entry == null) return null;
            string[] parts = entry.Split('|');
            return new RoleInfo { RoleID = roleId, RoleName = parts[0], IsPublic = parts.Length > 1 && bool.Parse(parts[1]) };
        }
    }
}

namespace DotNetNuke.Entities.Host
{
    public class Host
    {
        public static bool UseFriendlyUrls { get; set; }
    }
}

namespace DotNetNuke.Entities.Tabs
{
    public class TabInfo
    {
        public int TabID { get; set; }
        public int PortalID { get; set; }
    }

    public class TabController
    {
        public TabInfo GetTab(int tabId, int portalId, bool ignoreCache)
        {
            return new TabInfo { TabID = tabId, PortalID = portalId };
        }
    }
}

namespace ASP
{
    /// <summary>The type the host's Global.asax compiles to.</summary>
    public class global_asax : System.Web.HttpApplication { }
}
