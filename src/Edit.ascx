<%@ Control Language="C#" AutoEventWireup="true" Inherits="Sysato.Modules.CopySafePDF.Edit" %>
<asp:Repeater ID="rFiles" runat="server" OnItemDataBound="rFiles_ItemDataBound" OnItemCommand="rFiles_ItemCommand">
    <HeaderTemplate>
        <table class="dnnGrid">
            <tr><th>File</th><th>Size (KB)</th><th>Uploaded</th><th></th></tr>
    </HeaderTemplate>
    <ItemTemplate>
            <tr class="file">
                <td><%# HttpUtility.HtmlEncode(Eval("FileName")) %></td>
                <td><%# Eval("Size") %></td>
                <td><%# Eval("CreateDate") %></td>
                <td><asp:Button ID="btnDelete" runat="server" Text="Delete" CommandName="Delete" CommandArgument='<%# Eval("FileName") %>' /></td>
            </tr>
    </ItemTemplate>
    <FooterTemplate>
            <tr id="footerRow" runat="server"><td colspan="4">Delete removes the file's record and the file itself.</td></tr>
            <tr id="emptyData" runat="server" visible="false"><td colspan="4" class="emptyData">No PDF files have been uploaded yet.</td></tr>
        </table>
    </FooterTemplate>
</asp:Repeater>
<p><a href="<%= ControlPath %>ManagePdfFiles.aspx">Upload and manage PDF files</a></p>
