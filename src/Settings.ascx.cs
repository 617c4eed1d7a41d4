/*
 * Module settings control that shows and saves the CopySafe options. LoadSettings fills the inputs
 * only on the first request, using this control's Settings when a key exists and CopySafeConfig's
 * value otherwise. UpdateSettings writes every input under the same keys to both module and tab
 * module settings. The keys match those CopySafeConfig reads, and check boxes are stored as bool
 * text that ToBool parses back. Errors in either method go to DotNetNuke's module load exception
 * handler.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Sysato.Modules.CopySafePDF.Data;
using DotNetNuke.Common.Utilities;
using DotNetNuke.Entities.Modules;

namespace Sysato.Modules.CopySafePDF
{
    /// <summary>
    /// The Settings class manages Module Settings
    /// 
    /// ModuleSettings apply to all "copies" of a module on a site, no matter which page the module is on. 
    /// 
    /// TabModuleSettings apply only to the current module on the current page, if you copy that module to
    /// another page the settings are not transferred.
    /// 
    /// If you happen to save both TabModuleSettings and ModuleSettings, TabModuleSettings overrides ModuleSettings.
    /// </summary>
    public class Settings : CopySafePDFModuleSettingsBase
    {
        protected UserControl lblUploadFolder;
        protected TextBox txtUploadFolder;
        protected UserControl lblMaxSize;
        protected TextBox txtMaxSize;
        protected UserControl lblMode;
        protected DropDownList ddlMode;
        protected UserControl lblLanguage;
        protected DropDownList ddlLanguage;
        protected UserControl lblColor;
        protected TextBox txtColor;
        protected UserControl lblAllowIE;
        protected CheckBox cbAllowIE;
        protected UserControl lblAllowFirefox;
        protected CheckBox cbAllowFirefox;
        protected UserControl lblAllowChrome;
        protected CheckBox cbAllowChrome;
        protected UserControl lblAllowASPS;
        protected CheckBox cbAllowASPS;
        protected UserControl lblAllowOpera;
        protected CheckBox cbAllowOpera;
        protected UserControl lblAllowSafari;
        protected CheckBox cbAllowSafari;

        /// <summary>
        /// Settings here is the hashtable inherited from ModuleSettingsBase and is separate from
        /// CopySafeConfig.Settings. The fallback values therefore come from whatever CopySafeConfig
        /// holds for this session, or from its hardcoded defaults when a key is absent there too.
        /// </summary>
        public override void LoadSettings()
        {
            try
            {
                // On postback the inputs keep the user's entries from view state instead of being
                // reset from stored values.
                if (!(Page.IsPostBack))
                {
                    //Get Module Settings
                    if (Settings.Contains("UploadFolder"))
                        txtUploadFolder.Text = Settings["UploadFolder"].ToString();
                    else
                        txtUploadFolder.Text = CopySafeConfig.UploadFolder;

                    // A stored MaxSize is shown as the saved text even if it is not a number,
                    // while the fallback shows CopySafeConfig's parsed number.
                    if (Settings.Contains("MaxSize"))
                        txtMaxSize.Text = Settings["MaxSize"].ToString();
                    else
                        txtMaxSize.Text = CopySafeConfig.MaxSize.ToString();

                    // Drop-down values are assigned as stored strings, so they must match an item
                    // value in the list.
                    if (Settings.Contains("Mode"))
                        ddlMode.SelectedValue = Settings["Mode"].ToString();
                    else
                        ddlMode.SelectedValue = CopySafeConfig.Mode;

                    if (Settings.Contains("Language"))
                        ddlLanguage.SelectedValue = Settings["Language"].ToString();
                    else
                        ddlLanguage.SelectedValue = CopySafeConfig.Language;

                    if (Settings.Contains("Color"))
                        txtColor.Text = Settings["Color"].ToString();
                    else
                        txtColor.Text = CopySafeConfig.Color;

                    // Stored flags go through ToBool, so unparsable text leaves the box unchecked.
                    // An absent key falls back to CopySafeConfig, where an absent key means
                    // allowed.
                    if (Settings.Contains("IE"))
                        cbAllowIE.Checked = Settings["IE"].ToString().ToBool();
                    else
                        cbAllowIE.Checked = CopySafeConfig.AllowIE;

                    if (Settings.Contains("Firefox"))
                        cbAllowFirefox.Checked = Settings["Firefox"].ToString().ToBool();
                    else
                        cbAllowFirefox.Checked = CopySafeConfig.AllowFirefox;

                    // The fallback for ASPS is AllowNavigator, which reads the Navigator key
                    // rather than CopySafeConfig.AllowASPS.
                    if (Settings.Contains("ASPS"))
                        cbAllowASPS.Checked = Settings["ASPS"].ToString().ToBool();
                    else
                        cbAllowASPS.Checked = CopySafeConfig.AllowNavigator;

                    if (Settings.Contains("Chrome"))
                        cbAllowChrome.Checked = Settings["Chrome"].ToString().ToBool();
                    else
                        cbAllowChrome.Checked = CopySafeConfig.AllowChrome;

                    if (Settings.Contains("Opera"))
                        cbAllowOpera.Checked = Settings["Opera"].ToString().ToBool();
                    else
                        cbAllowOpera.Checked = CopySafeConfig.AllowOpera;

                    if (Settings.Contains("Safari"))
                        cbAllowSafari.Checked = Settings["Safari"].ToString().ToBool();
                    else
                        cbAllowSafari.Checked = CopySafeConfig.AllowSafari;
                   
                }
            }
            catch (Exception exc) //Module failed to load
            {
                // Any exception, including one from reading CopySafeConfig before its Settings is
                // assigned, goes to DotNetNuke's load exception handler instead of propagating.
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

        /// <summary>
        /// Values are saved as the inputs hold them. MaxSize text that is not a whole number is
        /// later read as 0 by CopySafeConfig.MaxSize.
        /// </summary>
        public override void UpdateSettings()
        {
            try
            {
                var moduleController = new DotNetNuke.Entities.Modules.ModuleController();
                // The keys here are the ones CopySafeConfig looks up, for example IE for AllowIE
                // and ASPS for AllowASPS.
                moduleController.UpdateModuleSetting(this.ModuleId, "UploadFolder", txtUploadFolder.Text);
                moduleController.UpdateModuleSetting(this.ModuleId, "MaxSize", txtMaxSize.Text);
                moduleController.UpdateModuleSetting(this.ModuleId, "Mode", ddlMode.SelectedValue);
                moduleController.UpdateModuleSetting(this.ModuleId, "Language", ddlLanguage.SelectedValue);
                moduleController.UpdateModuleSetting(this.ModuleId, "Color", txtColor.Text);
                // bool.ToString writes "True" or "False", which ToBool parses back regardless of
                // letter case.
                moduleController.UpdateModuleSetting(this.ModuleId, "IE", cbAllowIE.Checked.ToString());
                moduleController.UpdateModuleSetting(this.ModuleId, "Firefox", cbAllowFirefox.Checked.ToString());
                moduleController.UpdateModuleSetting(this.ModuleId, "ASPS", cbAllowASPS.Checked.ToString());
                moduleController.UpdateModuleSetting(this.ModuleId, "Chrome", cbAllowChrome.Checked.ToString());
                moduleController.UpdateModuleSetting(this.ModuleId, "Opera", cbAllowOpera.Checked.ToString());
                moduleController.UpdateModuleSetting(this.ModuleId, "Safari", cbAllowSafari.Checked.ToString());

                // The same values are also written at tab module scope, so this copy keeps them
                // even if module-level values change later from another copy.
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "UploadFolder", txtUploadFolder.Text);
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "MaxSize", txtMaxSize.Text);
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "Mode", ddlMode.SelectedValue);
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "Language", ddlLanguage.SelectedValue);
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "Color", txtColor.Text);
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "IE", cbAllowIE.Checked.ToString());
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "Firefox", cbAllowFirefox.Checked.ToString());
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "ASPS", cbAllowASPS.Checked.ToString());
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "Chrome", cbAllowChrome.Checked.ToString());
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "Opera", cbAllowOpera.Checked.ToString());
                moduleController.UpdateTabModuleSetting(this.TabModuleId, "Safari", cbAllowSafari.Checked.ToString());
            }
            catch (Exception exc) //Module failed to load
            {
                // Save failures are reported through the same load exception handler that
                // LoadSettings uses.
                DotNetNuke.Services.Exceptions.Exceptions.ProcessModuleLoadException(this, exc);
            }
        }

    }
}
