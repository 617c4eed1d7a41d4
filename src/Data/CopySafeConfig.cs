/*
 * Holds the settings of the module instance being served and derives typed options from them.
 * Settings, ModuleId and ModulePath each write to both a session key and a static field, and read
 * the session value first, falling back to the static field. Each option property reads from
 * Settings and returns a hardcoded default when its key is absent, so Settings must be assigned
 * before any option is read. The file management page and the edit control take the upload folder,
 * size limit and color from here.
 */
using System.Collections;
using System.Web;

namespace Sysato.Modules.CopySafePDF.Data
{
    /// <summary>
    /// Static class that receives the current instance settings, kept in the visitor's session so that
    /// requests for other instances neither see nor replace them; without them there, the last ones stored are read
    /// </summary>
    public static class CopySafeConfig
    {
        /// <summary>
        /// Static fields are shared by every request and session in the application, so they hold
        /// the values of whichever instance stored them last.
        /// </summary>
        private static Hashtable settings;

        /// <summary>
        /// Module settings
        /// </summary>
        public static Hashtable Settings
        {
            // HttpContext.Current must be non-null and have session state enabled. The setter
            // writes the same reference to the static field and the session entry in one chained
            // assignment.
            get { return (Hashtable)HttpContext.Current.Session["CopySafeConfig.Settings"] ?? settings; }
            set { HttpContext.Current.Session["CopySafeConfig.Settings"] = settings = value; }
        }

        private static int moduleId;

        /// <summary>
        /// Module Id
        /// </summary>
        public static int ModuleId
        {
            // The null-coalescing runs on boxed values, so with nothing in session the static
            // field is returned; that field is zero until something sets it.
            get { return (int)(HttpContext.Current.Session["CopySafeConfig.ModuleId"] ?? moduleId); }
            set { HttpContext.Current.Session["CopySafeConfig.ModuleId"] = moduleId = value; }
        }

        private static string modulePath;

        /// <summary>
        /// Module Path
        /// </summary>
        public static string ModulePath
        {
            get { return (string)HttpContext.Current.Session["CopySafeConfig.ModulePath"] ?? modulePath; }
            set { HttpContext.Current.Session["CopySafeConfig.ModulePath"] = modulePath = value; }
        }

        /// <summary>
        /// Directory for uploading files
        /// </summary>
        public static string UploadFolder
        {
            get
            {
                // Callers append this to a mapped base path after turning forward slashes into
                // backslashes, so it has to be relative and end with a separator, as the default
                // does.
                if (Settings.Contains("UploadFolder"))
                    return Settings["UploadFolder"].ToString();
                else
                    return "images/copysafe-pdf/";
            }
        }

        /// <summary>
        /// Maximum Upload File size 
        /// </summary>
        public static int MaxSize
        {
            get
            {
                // ToInt turns a non-numeric stored value into 0 instead of falling back to 4000;
                // for example "4k" yields 0.
                if (Settings.Contains("MaxSize"))
                    return Settings["MaxSize"].ToString().ToInt();
                else
                    return 4000;
            }
        }

        /// <summary>
        /// Activities that users can perform in your documents
        /// </summary>
        public static string Mode
        {
            get
            {
                // Returned as stored text, matching the drop-down value that the settings control
                // saves.
                if (Settings.Contains("Mode"))
                    return Settings["Mode"].ToString();
                else
                    return "2";
            }
        }

        /// <summary>
        /// Choose your language
        /// </summary>
        public static string Language
        {
            get
            {
                if (Settings.Contains("Language"))
                    return Settings["Language"].ToString();
                else
                    return "";
            }
        }

        /// <summary>
        /// Default background
        /// </summary>
        public static string Color
        {
            get
            {
                // Colors are six hex digits with no leading #, as in this default and in
                // FileModel's.
                if (Settings.Contains("Color"))
                    return Settings["Color"].ToString();
                else
                    return "EEEEEE";
            }
        }

        /// <summary>
        /// Microsoft Internet Explorer
        /// </summary>
        public static bool AllowIE
        {
            get
            {
                // Values are saved as bool.ToString text such as "True". An absent key allows the
                // browser, while an unparsable value gives false through ToBool.
                if (Settings.Contains("IE"))
                    return Settings["IE"].ToString().ToBool();
                else
                    return true;
            }
        }

        /// <summary>
        /// Mozilla Firefox
        /// </summary>
        public static bool AllowFirefox
        {
            get
            {
                if (Settings.Contains("Firefox"))
                    return Settings["Firefox"].ToString().ToBool();
                else
                    return true;
            }
        }

        /// <summary>
        /// Reads the "Navigator" key. The settings control uses this as the fallback for its ASPS
        /// checkbox, which it saves under "ASPS".
        /// </summary>
        public static bool AllowNavigator
        {
            get
            {
                if (Settings.Contains("Navigator"))
                    return Settings["Navigator"].ToString().ToBool();
                else
                    return true;
            }
        }

        /// <summary>
        ///Google Chrome
        /// </summary>
        public static bool AllowChrome
        {
            get
            {
                if (Settings.Contains("Chrome"))
                    return Settings["Chrome"].ToString().ToBool();
                else
                    return true;
            }
        }

        /// <summary>
        ///Opera Browser
        /// </summary>
        public static bool AllowOpera
        {
            get
            {
                if (Settings.Contains("Opera"))
                    return Settings["Opera"].ToString().ToBool();
                else
                    return true;
            }
        }

        /// <summary>
        ///Apple Safari
        /// </summary>
        public static bool AllowSafari
        {
            get
            {
                if (Settings.Contains("Safari"))
                    return Settings["Safari"].ToString().ToBool();
                else
                    return true;
            }
        }

        /// <summary>
        /// Same pattern as the browser flags, keyed by "ASPS".
        /// </summary>
        public static bool AllowASPS
        {
            get
            {
                if (Settings.Contains("ASPS"))
                    return Settings["ASPS"].ToString().ToBool();
                else
                    return true;
            }
        }


    }
}
