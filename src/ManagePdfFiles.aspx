<%@ Page Language="C#" AutoEventWireup="true" ClientIDMode="Static" Inherits="Sysato.Modules.CopySafePDF.ManagePdfFiles" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>PDF files</title>
    <style type="text/css">.tabs li { display: inline; cursor: pointer; margin-right: 1em; text-decoration: underline; }</style>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <script type="text/javascript" src="<%= ResolveUrl("~/Resources/Shared/Scripts/jquery/jquery.min.js") %>"></script>
    <script type="text/javascript">
        $(function () {
            $(".tabs li").click(function () {
                $(".tab").hide();
                $("#" + $(this).data("tab")).show();
            });
            $("#uploadTab").click();
            // Refuses a file over the module's maximum size before sending it.
            $("#btnUpload").click(function () {
                var file = $("#fileUploader")[0].files[0];
                if (file && file.size > <%= MaxFileSize %> * 1024) {
                    alert("The file is larger than <%= MaxFileSize %> KB.");
                    return false;
                }
            });
        });
    </script>
    <ul class="tabs">
        <li id="uploadTab" data-tab="upload">Upload</li>
        <li id="searchTab" data-tab="search">Search</li>
    </ul>
    <div id="upload" class="tab">
        <asp:FileUpload ID="fileUploader" runat="server" accept=".pdf" />
        <asp:Button ID="btnUpload" runat="server" Text="Upload" OnClick="btnUpload_Click" />
    </div>
    <div id="search" class="tab">
        <asp:UpdatePanel ID="upSearch" runat="server">
            <ContentTemplate>
                <asp:Label ID="Label1" runat="server" AssociatedControlID="txtFileName" Text="File name" />
                <asp:TextBox ID="txtFileName" runat="server" />
                <asp:Button ID="btnSearchFile" runat="server" Text="Search" OnClick="btnSearchFile_Click" />
                <div id="file_details" runat="server" visible="false">
                    <div><asp:Label ID="lblWidth" runat="server" AssociatedControlID="txtCustomWidth" Text="Width" /> <asp:TextBox ID="txtCustomWidth" runat="server" /></div>
                    <div><asp:Label ID="lblHeight" runat="server" AssociatedControlID="txtCustomHeight" Text="Height" /> <asp:TextBox ID="txtCustomHeight" runat="server" /></div>
                    <div><asp:Label ID="lblPrintsAllowed" runat="server" AssociatedControlID="txtPrintsAllowed" Text="Prints allowed" /> <asp:TextBox ID="txtPrintsAllowed" runat="server" /></div>
                    <div><asp:Label ID="lblPrintAnywhere" runat="server" AssociatedControlID="cbPrintAnywhere" Text="Print anywhere" /> <asp:CheckBox ID="cbPrintAnywhere" runat="server" /></div>
                    <div><asp:Label ID="lblAllowCapture" runat="server" AssociatedControlID="cbAllowCapture" Text="Allow capture" /> <asp:CheckBox ID="cbAllowCapture" runat="server" /></div>
                    <div><asp:Label ID="lblAllowRemote" runat="server" AssociatedControlID="cbAllowRemote" Text="Allow remote" /> <asp:CheckBox ID="cbAllowRemote" runat="server" /></div>
                    <div><asp:Label ID="lblBackgroundColor" runat="server" AssociatedControlID="txtBackgroundColor" Text="Background" /> <asp:TextBox ID="txtBackgroundColor" runat="server" /></div>
                    <asp:HiddenField ID="hFileName" runat="server" />
                    <asp:HiddenField ID="hSize" runat="server" />
                    <asp:HiddenField ID="hCreateDate" runat="server" />
                    <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                </div>
                <p id="no_results" runat="server" visible="false">No file of that name has been uploaded.</p>
                <p id="fileupdate_message" runat="server">The settings are saved.
                    <a id="updatedFile" runat="server" href="#" onclick="prompt('Paste this tag into the page\'s content:', this.getAttribute('data-obj')); return false;">Show the file's tag</a></p>
            </ContentTemplate>
        </asp:UpdatePanel>
    </div>
    <h3>Uploaded files</h3>
    <asp:Repeater ID="rFiles" runat="server">
        <HeaderTemplate><ul class="files"></HeaderTemplate>
        <ItemTemplate><li><%# HttpUtility.HtmlEncode(Eval("FileName")) %> (<%# Eval("Size") %> KB)</li></ItemTemplate>
        <FooterTemplate></ul></FooterTemplate>
    </asp:Repeater>
</form>
</body>
</html>
