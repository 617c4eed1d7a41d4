/*
 * Standalone page for uploading PDFs, looking one up by name and editing its display options.
 * Page_Load runs on every request before the click handlers: it resolves the upload folder from
 * CopySafeConfig's module path and upload folder, binds the file list again and hides the saved
 * message. Search fills the editors and hidden fields from the stored record, and Save builds a
 * record from them and writes it. Upload saves the file, adds a default record and starts a
 * client-side search for it.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Sysato.Modules.CopySafePDF.Data;

namespace Sysato.Modules.CopySafePDF
{
    public class ManagePdfFiles : Page
    {
        /// <summary>
        /// Absolute folder path with a trailing separator, set in Page_Load; file names are
        /// appended to it directly.
        /// </summary>
        protected string UploadFolder = "";
        protected int MaxFileSize;

        protected HtmlHead Head1;
        protected HtmlLink Link1;
        protected HtmlLink Link2;
        protected HtmlLink Link3;
        protected HtmlLink Link4;
        protected HtmlLink Link5;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected FileUpload fileUploader;
        protected Button btnUpload;
        protected UpdatePanel upSearch;
        protected HtmlGenericControl fileupdate_message;
        protected HtmlAnchor updatedFile;
        protected Label Label1;
        protected TextBox txtFileName;
        protected Button btnSearchFile;
        protected HtmlGenericControl file_details;
        protected Label lblWidth;
        protected TextBox txtCustomWidth;
        protected Label lblHeight;
        protected TextBox txtCustomHeight;
        protected Label lblPrintsAllowed;
        protected TextBox txtPrintsAllowed;
        protected Label lblPrintAnywhere;
        protected CheckBox cbPrintAnywhere;
        protected Label lblAllowCapture;
        protected CheckBox cbAllowCapture;
        protected Label lblAllowRemote;
        protected CheckBox cbAllowRemote;
        protected Label lblBackgroundColor;
        protected TextBox txtBackgroundColor;
        protected HiddenField hFileName;
        protected HiddenField hSize;
        protected HiddenField hCreateDate;
        protected Button btnSave;
        protected HtmlGenericControl no_results;
        protected Repeater rFiles;

        /// <summary>
        /// Because this runs before click events, the message hidden here can still be shown by
        /// btnSave_Click in the same request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            MaxFileSize = CopySafeConfig.MaxSize;
            UploadFolder = Server.MapPath(CopySafeConfig.ModulePath) + CopySafeConfig.UploadFolder.Replace("/", "\\");
            BindData();
            fileupdate_message.Visible = false;
        }

        protected void btnSearchFile_Click(object sender, EventArgs e)
        {
            // The name must match a stored FileName. An unknown name shows no_results instead of
            // the editor.
            if (!string.IsNullOrWhiteSpace(txtFileName.Text))
            {
                var currentFile = DataProvider.Instance().GetItem(txtFileName.Text);
                if (currentFile != null)
                {
                    file_details.Visible = true;
                    no_results.Visible = !file_details.Visible;
                    txtCustomWidth.Text = currentFile.CustomWidth.ToString();
                    txtCustomHeight.Text = currentFile.CustomHeight.ToString();
                    txtPrintsAllowed.Text = currentFile.PrintsAllowed.ToString();
                    cbPrintAnywhere.Checked = currentFile.PrintAnywhere;
                    cbAllowCapture.Checked = currentFile.AllowCapture;
                    cbAllowRemote.Checked = currentFile.AllowRemote;
                    txtBackgroundColor.Text = currentFile.BackgroundColor;
                    // Name, size and creation date travel through hidden fields so Save can write
                    // them back unchanged.
                    hFileName.Value = currentFile.FileName;
                    hSize.Value = currentFile.Size;
                    hCreateDate.Value = currentFile.CreateDate.ToString();
                }
                else
                {
                    file_details.Visible = false;
                    no_results.Visible = !file_details.Visible;
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {
            FileModel model = new FileModel();
            model.FileName = hFileName.Value;
            model.Size = hSize.Value;
            // DateTime.Parse reads the text that ToString wrote during the search, under the
            // current culture. An empty field, as when Save runs before any search, throws
            // FormatException.
            model.CreateDate = DateTime.Parse(hCreateDate.Value);
            // Non-numeric entries become 0 through ToInt, and a zero width or height appears as an
            // empty attribute in CopySafeData.
            model.CustomWidth = txtCustomWidth.Text.ToInt();
            model.CustomHeight = txtCustomHeight.Text.ToInt();
            model.PrintsAllowed = txtPrintsAllowed.Text.ToInt();
            model.PrintAnywhere = cbPrintAnywhere.Checked;
            model.AllowCapture = cbAllowCapture.Checked;
            model.AllowRemote = cbAllowRemote.Checked;
            model.BackgroundColor = txtBackgroundColor.Text;
            DataProvider.Instance().AddOrUpdate(model);
            fileupdate_message.Visible = true;
            updatedFile.Attributes["data-obj"] = model.CopySafeData;
        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // An upload is ignored, with no message, unless a file was posted, the folder exists
            // and the name ends in .pdf in any letter case. GetFileName strips any client-side
            // directory from the name.
            if (fileUploader.HasFile && System.IO.Directory.Exists(UploadFolder)
                && string.Equals(System.IO.Path.GetExtension(System.IO.Path.GetFileName(fileUploader.FileName)), ".pdf", StringComparison.OrdinalIgnoreCase))
            {
                FileModel model = new FileModel();
                model.BackgroundColor = CopySafeConfig.Color;
                model.FileName = System.IO.Path.GetFileName(fileUploader.FileName);
                // Integer division rounds down, so 1536 bytes is stored as "1" and a file under
                // 1024 bytes as "0".
                model.Size = (fileUploader.PostedFile.ContentLength / 1024).ToString();
                model.CreateDate = DateTime.UtcNow;
                fileUploader.SaveAs(UploadFolder + model.FileName);
                DataProvider.Instance().AddOrUpdate(model);
                BindData();
                txtFileName.Text = model.FileName;
                // After the postback returns, the script clicks the search tab and the search
                // button in the browser, so btnSearchFile_Click loads the new record on the next
                // request.
                ClientScript.RegisterStartupScript(this.GetType(), "SavedFile", "$(function(){ $('#searchTab').click(); $('#btnSearchFile').click();  });", true);
            }
        }

        protected void BindData()
        {
            List<FileModel> files = DataProvider.Instance().GetItems();
            rFiles.DataSource = files;
            rFiles.DataBind();
        }
    }
}
