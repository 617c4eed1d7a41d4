// Stand-in for the DotNetNuke platform: module error reporting and resource strings.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Xml.Linq;

namespace DotNetNuke.Services.Exceptions
{
    public static class Exceptions
    {
        /// <summary>Shows the error on the page beside the module and logs it.</summary>
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            Console.Error.WriteLine(exc);
            var message = new LiteralControl("<div class=\"dnnFormMessage dnnFormError\">" + HttpUtility.HtmlEncode(exc.Message) + "</div>");
            ctrl.Parent.Controls.AddAt(ctrl.Parent.Controls.IndexOf(ctrl) + 1, message);
        }
    }
}

namespace DotNetNuke.Services.Localization
{
    public static class Localization
    {
        /// <summary>The value of key + ".Text" in the file resourceFile + ".resx".</summary>
        public static string GetString(string key, string resourceFile)
        {
            var path = HostingEnvironment.MapPath(resourceFile + ".resx");
            if (!File.Exists(path))
                return null;
            var data = XDocument.Load(path).Root.Elements("data").FirstOrDefault(d => (string)d.Attribute("name") == key + ".Text");
            return data == null ? null : (string)data.Element("value");
        }
    }
}
