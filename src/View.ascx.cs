/*
 * Renders a DotNetNuke module view for protected PDFs: on load it copies the module's settings, id
 * and control path into Data.CopySafeConfig and then reads that shared config back. When only the
 * ArtisReader route is allowed, it sends reader requests that lack any of the four DRM headers to
 * a refusal page. It then builds the absolute URLs the view exposes. It also registers one edit
 * action for the portal menu.
 */
using System;
using System.Web;
using System.Web.Configuration;
using DotNetNuke.Entities.Modules;
using DotNetNuke.Entities.Modules.Actions;
using DotNetNuke.Security;
using DotNetNuke.Services.Exceptions;
using DotNetNuke.Services.Localization;

namespace Sysato.Modules.CopySafePDF {

    /// -----------------------------------------------------------------------------
    /// <summary>
    /// The View class displays the content
    /// </summary>
    /// -----------------------------------------------------------------------------
    public partial class View : CopySafePDFModuleBase, IActionable {
        /// <summary>
        /// These three stay empty strings until Page_Load assigns them.
        /// </summary>
        protected string ImagePlaceholder = "";
        protected string Url = "";
        protected string ModuleUrl = "";

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Handles the Load event of the Control
        /// </summary>
        /// -----------------------------------------------------------------------------
        protected void Page_Load(object sender, EventArgs e) {
            try {
                //存储全局配置信息
                Data.CopySafeConfig.Settings = Settings;
                // These assignments must come before the checks and URL building below, which read
                // CopySafeConfig, including ModulePath.
                Data.CopySafeConfig.ModuleId = ModuleId;
                Data.CopySafeConfig.ModulePath = ControlPath;
                // A request without a User-Agent is not the reader.
                bool IsArtis = (Request.UserAgent ?? "").ToLower().IndexOf("artisreader/2") >= 0;
                
                // The header check runs only when ASPS is allowed, every browser flag is off, and
                // the agent contains "artisreader/2".
                if (Data.CopySafeConfig.AllowASPS && !Data.CopySafeConfig.AllowChrome && !Data.CopySafeConfig.AllowFirefox && !Data.CopySafeConfig.AllowIE && !Data.CopySafeConfig.AllowOpera && !Data.CopySafeConfig.AllowSafari && IsArtis) {
                    try {
                        //Get Artis DRM Headers
                        bool IsArtisDRM = !string.IsNullOrEmpty(Request.ServerVariables["HTTP_ARTISDRM"]);
                        bool IsArtisDate = !string.IsNullOrEmpty(Request.ServerVariables["HTTP_ARTISDATE"]);
                        bool IsArtisWidth = !string.IsNullOrEmpty(Request.ServerVariables["HTTP_ARTISWIDTH"]);
                        bool IsArtisHeight = !string.IsNullOrEmpty(Request.ServerVariables["HTTP_ARTISHEIGHT"]);
                        // All four headers must be present and non-empty; one missing or empty
                        // header is enough to trigger the redirect.
                        if (!IsArtisDRM || !IsArtisDate || !IsArtisWidth || !IsArtisHeight)
                            Response.Redirect(Request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.ToAbsolute("~/DesktopModules/CopySafePDF/download_no.html"));
                    } catch (Exception) {
                    }
                }
            } catch (Exception exc) {
                // This reports the error through DotNetNuke, but execution continues, so the URLs
                // below are still built.
                Exceptions.ProcessModuleLoadException(this, exc);
            }
            // GetLeftPart(Authority) yields scheme, host and port; ToAbsolute adds the app-rooted
            // path, making a full URL.
            ImagePlaceholder = Request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.ToAbsolute("~/DesktopModules/CopySafePDF/images/demo_placeholder.jpg");
            // This joins the control path with UploadFolder, so the stored ModulePath must end
            // with a separator.
            Url = Request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.ToAbsolute(Data.CopySafeConfig.ModulePath + Data.CopySafeConfig.UploadFolder);
            ModuleUrl = Request.Url.GetLeftPart(UriPartial.Authority) + VirtualPathUtility.ToAbsolute("~/DesktopModules/CopySafePDF/");
        }

        #region Optional Interfaces

        /// -----------------------------------------------------------------------------
        /// <summary>
        /// Registers the module actions required for interfacing with the portal framework
        /// </summary>
        /// -----------------------------------------------------------------------------
        public ModuleActionCollection ModuleActions {
            get {
                // There is one action, labelled by the localized "ListFiles" key, linking to
                // EditUrl() and shown only to users with Edit access.
                var Actions = new ModuleActionCollection {
                    {
                        GetNextActionID(), Localization.GetString("ListFiles", LocalResourceFile), "", "", "",
                        EditUrl(), false, SecurityAccessLevel.Edit, true, false
                        }
                };
                return Actions;
            }
        }

        #endregion

    }
}
