<%@ Control Language="C#" ClassName="LabelControl" %>
<%@ Import Namespace="DotNetNuke.Entities.Modules" %>
<%@ Import Namespace="DotNetNuke.Services.Localization" %>
<%-- Stand-in for DNN's label control: the caption of a field, from the module's resource file under the label's ID. --%>
<script runat="server">
    public string ControlName { get; set; }
    public string Suffix { get; set; }

    protected string Caption
    {
        get { return Localization.GetString(ID, ((PortalModuleBase)NamingContainer).LocalResourceFile) + Suffix; }
    }

    protected string For
    {
        get { return NamingContainer.FindControl(ControlName).ClientID; }
    }
</script>
<label for="<%= For %>"><%= HttpUtility.HtmlEncode(Caption) %></label>
