/*
 * Lists the uploaded PDF records in a repeater and deletes a record together with its file. The
 * list is bound from the data provider on the first load and bound again after each delete. The
 * footer shows an empty-data placeholder when no items were bound. Deletion builds the file path
 * from the control's folder and CopySafeConfig.UploadFolder, so that configuration must already be
 * populated.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.UI.Utilities;
using Sysato.Modules.CopySafePDF.Data;

namespace Sysato.Modules.CopySafePDF
{
    /// -----------------------------------------------------------------------------
    /// <summary>
    /// The Edit class lists the uploaded files and removes them
    /// </summary>
    /// -----------------------------------------------------------------------------
    public class Edit : CopySafePDFModuleBase
    {
        protected Repeater rFiles;

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Postbacks rely on view state for the repeater, so binding again is skipped here.
                if (!IsPostBack)
                {
                    BindData();
                }

            }
            catch (Exception exc) //Module failed to load
            {
                Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        protected void BindData()
        {
            List<FileModel> files = DataProvider.Instance().GetItems();
            rFiles.DataSource = files;
            rFiles.DataBind();
        }

        #endregion

        /// <summary>
        /// Describes what happens when the item is bound to the control
        /// </summary>
        protected void rFiles_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // By the time the footer is bound, every data item has already been added, so a count
            // of zero means the list was empty.
            if (rFiles.Items.Count < 1)
            {
                if (e.Item.ItemType == ListItemType.Footer)
                {
                    Control ctlEmpty = e.Item.FindControl("emptyData");
                    if (ctlEmpty != null)
                    {
                        ctlEmpty.Visible = true;
                    }
                    Control ctlFooter = e.Item.FindControl("footerRow");
                    if (ctlFooter != null)
                    {
                        ctlFooter.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Method that is performed when an item is removed from the list
        /// </summary>
        protected void rFiles_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            // The database record is removed first, then the file. File.Delete raises no error for
            // a missing file but does throw when the folder is missing. Example: the default
            // folder images/copysafe-pdf/ becomes images\copysafe-pdf\, which is appended to the
            // mapped control path, followed by the file name.
            if (e.CommandName == "Delete" && e.CommandArgument.ToString() != "")
            {
                string fileName = e.CommandArgument.ToString();
                DataProvider.Instance().DeleteItem(fileName);
                System.IO.File.Delete(Server.MapPath(ControlPath) + CopySafeConfig.UploadFolder.Replace("/","\\") + fileName);
                BindData();
            }
        }
    }
}
