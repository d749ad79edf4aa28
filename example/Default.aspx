<%@ Page Language="C#" %>
<%@ Import Namespace="System.Globalization" %>
<%@ Import Namespace="System.Threading" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules" %>
<%@ Import Namespace="DotNetNuke.Entities.Portals" %>
<%@ Import Namespace="DotNetNuke.Entities.Users" %>
<script runat="server">
    // Does DNN's part: signs the visitor in (a cookie that ?login=<userId> sets; none is anonymous), sets the culture
    // (?language=), creates the module control, sets module, tab, portal and the current user, and adds it to the page.
    protected override void OnInit(EventArgs e)
    {
        string login = Request.QueryString["login"];
        if (login != null) Response.Cookies.Add(new HttpCookie("login", login));
        else if (Request.Cookies["login"] != null) login = Request.Cookies["login"].Value;
        string language = Request.QueryString["language"];
        if (language != null && Array.IndexOf(ConfigurationManager.AppSettings["Languages"].Split(';'), language) >= 0)
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);

        var module = (PortalModuleBase)LoadControl("~/DesktopModules/LanraVexGallery/Controls/LightboxUserGalleries.ascx");
        module.ModuleId = int.Parse(ConfigurationManager.AppSettings["ModuleId"]);
        module.TabId = int.Parse(ConfigurationManager.AppSettings["TabId"]);
        module.PortalSettings = new PortalSettings { HomeDirectory = "/Portals/0/", HomeDirectoryMapPath = Server.MapPath("~/Portals/0/") };
        int userId;
        module.UserInfo = (int.TryParse(login, out userId) ? new UserController().GetUser(0, userId) : null) ?? new UserInfo();
        Pane.Controls.Add(module);
        base.OnInit(e);
    }
</script>
<!DOCTYPE html>
<html>
<head id="Head" runat="server"><meta charset="utf-8" /><title>LanraVexGallery example</title></head>
<body>
    <form id="Form" runat="server"><asp:PlaceHolder ID="Pane" runat="server" /></form>
</body>
</html>
