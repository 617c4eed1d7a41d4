<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="System.IO" %>
<%@ Import Namespace="System.Linq" %>
<%@ Import Namespace="System.Xml.Linq" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules.Actions" %>
<%-- Stand-in for a DNN page: a content block, one instance of the module with the control that its
     manifest registers under the ctl key, the module's actions, and the Update button of its settings. --%>
<script runat="server">
    // The module instance on this page, as DNN sets it from its database.
    const int ModuleId = 1, TabModuleId = 1;
    PortalModuleBase module;

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        var key = Request.QueryString["ctl"] ?? "";
        var manifest = XDocument.Load(Server.MapPath("~/DesktopModules/CopySafePDF/CopySafePDF.dnn"));
        var control = manifest.Descendants("moduleControl").First(c => (string)c.Element("controlKey") == key);
        module = (PortalModuleBase)LoadControl("~/" + (string)control.Element("controlSrc"));
        module.ID = "module";
        module.ModuleId = ModuleId;
        module.TabModuleId = TabModuleId;
        ModulePane.Controls.Add(module);
        ContentPane.Visible = key == "";
        Update.Visible = module is ModuleSettingsBase;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (ContentPane.Visible)
            Content.Text = File.ReadAllText(Server.MapPath("~/App_Data/content.html"));
        if (module is ModuleSettingsBase)
            ((ModuleSettingsBase)module).LoadSettings();
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        if (!ContentPane.Visible)
            return;
        var actions = module is IActionable ? ((IActionable)module).ModuleActions : new ModuleActionCollection();
        actions.Add(-1, "Settings", "", "", "", Request.Path + "?ctl=Settings&mid=" + ModuleId, false, DotNetNuke.Security.SecurityAccessLevel.Edit, true, false);
        Actions.Text = string.Concat(actions.Select(a => "<li><a href=\"" + HttpUtility.HtmlAttributeEncode(a.Url) + "\">" + HttpUtility.HtmlEncode(a.Title) + "</a></li>"));
    }

    protected void Update_Click(object sender, EventArgs e)
    {
        ((ModuleSettingsBase)module).UpdateSettings();
        Response.Redirect(Request.Path);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Home</title></head>
<body>
<form id="Form" runat="server">
    <asp:Panel ID="ContentPane" runat="server" CssClass="ContentPane"><asp:Literal ID="Content" runat="server" EnableViewState="false" /></asp:Panel>
    <asp:PlaceHolder ID="ModulePane" runat="server" />
    <asp:Button ID="Update" runat="server" Text="Update" OnClick="Update_Click" />
    <ul class="actions"><asp:Literal ID="Actions" runat="server" /></ul>
</form>
</body>
</html>
