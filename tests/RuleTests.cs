using System.Collections;
using System.Runtime.Serialization;
using System.Web;
using System.Web.SessionState;
using Sysato.Modules.CopySafePDF.Data;
using Xunit;

namespace CopySafePDF.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ConfigGivesDefaultsForMissingSettingsAndReadsStoredOnes()
        {
            // The settings live in the visitor's session. A built context would set up the site's configuration
            // in place of the tests' own, so only the session is given.
            HttpContext.Current = (HttpContext)FormatterServices.GetUninitializedObject(typeof(HttpContext));
            SessionStateUtility.AddHttpSessionStateToContext(HttpContext.Current, new HttpSessionStateContainer("", new SessionStateItemCollection(), null, 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            CopySafeConfig.Settings = new Hashtable();
            Assert.Equal(new object[] { "images/copysafe-pdf/", 4000, "2", "", "EEEEEE", true, true, true },
                new object[] { CopySafeConfig.UploadFolder, CopySafeConfig.MaxSize, CopySafeConfig.Mode, CopySafeConfig.Language, CopySafeConfig.Color, CopySafeConfig.AllowIE, CopySafeConfig.AllowChrome, CopySafeConfig.AllowASPS });

            CopySafeConfig.Settings = new Hashtable { { "UploadFolder", "files/" }, { "MaxSize", "12" }, { "Mode", "1" }, { "IE", "False" }, { "Chrome", "True" } };
            Assert.Equal(new object[] { "files/", 12, "1", false, true }, new object[] { CopySafeConfig.UploadFolder, CopySafeConfig.MaxSize, CopySafeConfig.Mode, CopySafeConfig.AllowIE, CopySafeConfig.AllowChrome });

            // A stored value that is no number or boolean reads as 0 or false, not as the default.
            CopySafeConfig.Settings = new Hashtable { { "MaxSize", "large" }, { "ASPS", "yes" } };
            Assert.Equal(0, CopySafeConfig.MaxSize);
            Assert.False(CopySafeConfig.AllowASPS);
            HttpContext.Current = null;
        }

        [Fact]
        public void TheTagLeavesAZeroWidthOrHeightEmpty()
        {
            var file = new FileModel { FileName = "a.pdf", CustomWidth = 0, PrintsAllowed = 3, AllowRemote = true };
            Assert.Equal("[copysafepdf name='a.pdf' width='' height='600' prints_allowed='3' print_anywhere='0' allow_capture='0' allow_remote='1' background='CCCCCC']", file.CopySafeData);
        }
    }
}
