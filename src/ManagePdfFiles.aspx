<%@ Page Language="C#" AutoEventWireup="true" ClientIDMode="Static" Inherits="Sysato.Modules.CopySafePDF.ManagePdfFiles" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>PDF files</title>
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
    <ul class="tabs" style="cursor: pointer">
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
                <label for="txtFileName">File name</label>
                <asp:TextBox ID="txtFileName" runat="server" />
                <asp:Button ID="btnSearchFile" runat="server" Text="Search" OnClick="btnSearchFile_Click" />
                <div id="file_details" runat="server" visible="false">
                    <div><label for="txtCustomWidth">Width</label> <asp:TextBox ID="txtCustomWidth" runat="server" /></div>
                    <div><label for="txtCustomHeight">Height</label> <asp:TextBox ID="txtCustomHeight" runat="server" /></div>
                    <div><label for="txtPrintsAllowed">Prints allowed</label> <asp:TextBox ID="txtPrintsAllowed" runat="server" /></div>
                    <div><label for="cbPrintAnywhere">Print anywhere</label> <asp:CheckBox ID="cbPrintAnywhere" runat="server" /></div>
                    <div><label for="cbAllowCapture">Allow capture</label> <asp:CheckBox ID="cbAllowCapture" runat="server" /></div>
                    <div><label for="cbAllowRemote">Allow remote</label> <asp:CheckBox ID="cbAllowRemote" runat="server" /></div>
                    <div><label for="txtBackgroundColor">Background</label> <asp:TextBox ID="txtBackgroundColor" runat="server" /></div>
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
