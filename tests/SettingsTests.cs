/*
 * Tests the module's settings page through the shared site session. It reads the defaults the form
 * shows, posts changes, and checks that both the form and the module's view reflect them. Update
 * is the helper that scrapes the current form and posts it with changes; ViewTests uses it too.
 * Each test restores the defaults in a finally block so later tests see them.
 */
using System.Collections.Generic;
using Xunit;

namespace CopySafePDF.Tests
{
    public class SettingsTests
    {
        const string Path = "Default.aspx?ctl=Settings&mid=1";

        /// <summary>Opens the settings, changes the given fields and presses Update, which returns to the view.</summary>
        internal static void Update(Dictionary<string, string> changes)
        {
            // A successful save answers with a redirect, which is not followed, so the Location
            // header rather than the body shows that the postback was accepted.
            Assert.Equal("/Default.aspx", Site.Post(Path, Site.Get(Path), "Update", changes).Headers.Location.OriginalString);
        }

        [Fact]
        public void ShowsTheDefaultsAndStoresWhatTheViewThenUses()
        {
            Site.Get("Default.aspx");
            var page = Site.Get(Path);
            Assert.Contains("value=\"images/copysafe-pdf/\" name=\"module$txtUploadFolder\"", page);
            Assert.Contains("value=\"4000\" name=\"module$txtMaxSize\"", page);
            Assert.Contains("<option selected=\"selected\" value=\"2\">", page);
            Assert.Contains("name=\"module$cbAllowASPS\" checked=\"checked\"", page);

            // A null value drops the IE checkbox from the posted form, which is how an unchecked
            // box is submitted.
            Update(new Dictionary<string, string> { { "module$txtUploadFolder", "images/other/" }, { "module$ddlMode", "1" }, { "module$cbAllowIE", null } });
            try
            {
                page = Site.Get(Path);
                Assert.Contains("value=\"images/other/\" name=\"module$txtUploadFolder\"", page);
                // The unchecked box renders without a checked attribute, so its tag closes right
                // after the name.
                Assert.Contains("name=\"module$cbAllowIE\" />", page);
                var view = Site.Get("Default.aspx");
                Assert.Contains("DesktopModules/CopySafePDF/images/other/\"", view);
                Assert.Contains("var mode = \"1\";", view);
            }
            finally
            {
                Update(new Dictionary<string, string> { { "module$txtUploadFolder", "images/copysafe-pdf/" }, { "module$ddlMode", "2" }, { "module$cbAllowIE", "on" } });
            }
        }
    }
}
