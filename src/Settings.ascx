<%@ Control Language="C#" AutoEventWireup="true" Inherits="Sysato.Modules.CopySafePDF.Settings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<fieldset class="dnnFormItems">
    <div><dnn:Label ID="lblUploadFolder" runat="server" ControlName="txtUploadFolder" Suffix=":" /> <asp:TextBox ID="txtUploadFolder" runat="server" /></div>
    <div><dnn:Label ID="lblMaxSize" runat="server" ControlName="txtMaxSize" Suffix=":" /> <asp:TextBox ID="txtMaxSize" runat="server" /> KB</div>
    <div>
        <dnn:Label ID="lblMode" runat="server" ControlName="ddlMode" Suffix=":" />
        <asp:DropDownList ID="ddlMode" runat="server">
            <asp:ListItem Value="1">Demo (placeholder image)</asp:ListItem>
            <asp:ListItem Value="2">Document</asp:ListItem>
        </asp:DropDownList>
    </div>
    <div>
        <dnn:Label ID="lblLanguage" runat="server" ControlName="ddlLanguage" Suffix=":" />
        <asp:DropDownList ID="ddlLanguage" runat="server">
            <asp:ListItem Value="">Default</asp:ListItem>
            <asp:ListItem Value="en">en</asp:ListItem>
            <asp:ListItem Value="de">de</asp:ListItem>
            <asp:ListItem Value="es">es</asp:ListItem>
            <asp:ListItem Value="fr">fr</asp:ListItem>
        </asp:DropDownList>
    </div>
    <div><dnn:Label ID="lblColor" runat="server" ControlName="txtColor" Suffix=":" /> <asp:TextBox ID="txtColor" runat="server" /></div>
    <div><dnn:Label ID="lblAllowIE" runat="server" ControlName="cbAllowIE" Suffix=":" /> <asp:CheckBox ID="cbAllowIE" runat="server" /></div>
    <div><dnn:Label ID="lblAllowFirefox" runat="server" ControlName="cbAllowFirefox" Suffix=":" /> <asp:CheckBox ID="cbAllowFirefox" runat="server" /></div>
    <div><dnn:Label ID="lblAllowChrome" runat="server" ControlName="cbAllowChrome" Suffix=":" /> <asp:CheckBox ID="cbAllowChrome" runat="server" /></div>
    <div><dnn:Label ID="lblAllowOpera" runat="server" ControlName="cbAllowOpera" Suffix=":" /> <asp:CheckBox ID="cbAllowOpera" runat="server" /></div>
    <div><dnn:Label ID="lblAllowSafari" runat="server" ControlName="cbAllowSafari" Suffix=":" /> <asp:CheckBox ID="cbAllowSafari" runat="server" /></div>
    <div><dnn:Label ID="lblAllowASPS" runat="server" ControlName="cbAllowASPS" Suffix=":" /> <asp:CheckBox ID="cbAllowASPS" runat="server" /></div>
</fieldset>
