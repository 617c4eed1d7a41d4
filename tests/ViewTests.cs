/*
 * Checks the module's public view: the URLs and action link it renders, how it handles a request
 * with no User-Agent, and how a reader client is let through or redirected once it is the only
 * allowed client. The last test changes settings through SettingsTests.Update and restores them in
 * a finally block.
 */
using System.Collections.Generic;
using System.Net;
using Xunit;

namespace CopySafePDF.Tests
{
    public class ViewTests
    {
        static readonly string ModuleUrl = Site.Url + "DesktopModules/CopySafePDF/";

        [Fact]
        public void ShowsTheModuleWithItsUrlsAndTheListFilesAction()
        {
            var page = Site.Get("Default.aspx");
            Assert.Contains("data-url=\"" + ModuleUrl + "images/copysafe-pdf/\" data-module-url=\"" + ModuleUrl + "\"", page);
            Assert.Contains("<a href=\"/Default.aspx?ctl=Edit&amp;mid=1\">List Files</a>", page);
        }

        [Fact]
        public void ARequestWithoutUserAgentShowsTheModuleWithItsLinks()
        {
            var page = Site.Get("Default.aspx", null);
            Assert.DoesNotContain("dnnFormError", page);
            Assert.Contains("data-url=\"" + ModuleUrl + "images/copysafe-pdf/\"", page);
        }

        [Fact]
        public void TheReaderIsRefusedWithoutItsHeadersWhenItIsTheOnlyAllowedClient()
        {
            const string Reader = "ArtisReader/2.0";
            // Null values uncheck all five browser boxes, leaving the reader as the only allowed
            // client.
            var browsers = new Dictionary<string, string> { { "module$cbAllowIE", null }, { "module$cbAllowFirefox", null }, { "module$cbAllowChrome", null }, { "module$cbAllowOpera", null }, { "module$cbAllowSafari", null } };
            // Before the change, the reader is served normally.
            Assert.Equal(HttpStatusCode.OK, Site.Send("Default.aspx", Reader).StatusCode);
            SettingsTests.Update(browsers);
            try
            {
                var refused = Site.Send("Default.aspx", Reader);
                // A refused request is redirected to download_no.html under the module folder.
                Assert.Equal(ModuleUrl + "download_no.html", refused.Headers.Location.ToString());
                Assert.Equal(HttpStatusCode.OK, Site.Send("Default.aspx", Reader, null, "ArtisDRM", "ArtisDate", "ArtisWidth", "ArtisHeight").StatusCode);
                // Dropping ArtisHeight is enough to be refused again, so all four headers are
                // needed.
                Assert.Equal(HttpStatusCode.Redirect, Site.Send("Default.aspx", Reader, null, "ArtisDRM", "ArtisDate", "ArtisWidth").StatusCode);
            }
            finally
            {
                // The keys are copied first so the loop does not enumerate the dictionary it
                // changes.
                foreach (var browser in new List<string>(browsers.Keys))
                    browsers[browser] = "on";
                SettingsTests.Update(browsers);
            }
        }
    }
}
