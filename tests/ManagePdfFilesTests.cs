/*
 * Tests the page that manages PDF files: uploads keep only names ending in .pdf, in any case.
 * Searching a name shows its stored settings or a no-results block, and saving the form stores the
 * settings, shows the tag built from them and leaves the stored size alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sysato.Modules.CopySafePDF.Data;
using Xunit;

namespace CopySafePDF.Tests
{
    public class ManagePdfFilesTests
    {
        const string Path = "DesktopModules/CopySafePDF/ManagePdfFiles.aspx";

        /// <summary>
        /// Runs once, before the first test of this class, so every test here follows a visit to
        /// the home page.
        /// </summary>
        static ManagePdfFilesTests()
        {
            Site.Get("Default.aspx");
        }

        static string Search(string fileName)
        {
            return Site.Post(Path, Site.Get(Path), "btnSearchFile", new Dictionary<string, string> { { "txtFileName", fileName } }).Text();
        }

        [Fact]
        public void UploadsPdfFilesIntoTheFolderAndTheListAndNothingElse()
        {
            foreach (var name in new[] { "manage-a.pdf", "manage-b.PDF", "manage-c.txt" })
            {
                var page = Site.Post(Path, Site.Get(Path), "btnUpload", null, name).Text();
                // The check goes by extension alone and ignores case: manage-b.PDF must be kept
                // like manage-a.pdf, while manage-c.txt must show up in neither the page, the
                // folder nor the list.
                var stored = !name.EndsWith(".txt");
                Assert.Equal(stored, page.Contains("<li>" + name + " (0 KB)</li>"));
                Assert.Equal(stored, File.Exists(Site.UploadFolder + name));
                Assert.Equal(stored, DataProvider.Instance().GetItem(name) != null);
                if (stored)
                    DataProvider.Instance().DeleteItem(name);
            }
        }

        [Fact]
        public void SearchShowsTheFilesSettingsOrNoResults()
        {
            // Width is left unset, so the 600 the page must show is the value read back for it.
            DataProvider.Instance().AddOrUpdate(new FileModel { FileName = "search.pdf", CreateDate = DateTime.UtcNow, PrintsAllowed = 4, AllowCapture = true });
            var page = Search("search.pdf");
            Assert.DoesNotContain("id=\"no_results\"", page);
            Assert.Contains("value=\"600\" name=\"txtCustomWidth\"", page);
            Assert.Contains("value=\"4\" name=\"txtPrintsAllowed\"", page);
            Assert.Contains("name=\"cbAllowCapture\" checked=\"checked\"", page);

            page = Search("missing.pdf");
            Assert.DoesNotContain("id=\"file_details\"", page);
            Assert.Contains("id=\"no_results\"", page);
            DataProvider.Instance().DeleteItem("search.pdf");
        }

        [Fact]
        public void SavingStoresTheSettingsAndShowsTheTag()
        {
            DataProvider.Instance().AddOrUpdate(new FileModel { FileName = "a.pdf", Size = "3", CreateDate = DateTime.UtcNow });
            // Posts the page the search returned, so the save applies to a.pdf. The capture and
            // remote boxes are left out of the form and must read as 0 in the tag.
            var page = Site.Post(Path, Search("a.pdf"), "btnSave", new Dictionary<string, string>
            {
                { "txtCustomWidth", "800" }, { "txtCustomHeight", "400" }, { "txtPrintsAllowed", "2" }, { "cbPrintAnywhere", "on" }, { "txtBackgroundColor", "FFFFFF" },
            }).Text();
            Assert.Equal("[copysafepdf name='a.pdf' width='800' height='400' prints_allowed='2' print_anywhere='1' allow_capture='0' allow_remote='0' background='FFFFFF']",
                Site.Attribute(page.Substring(page.IndexOf("id=\"updatedFile\"")), "data-obj"));
            Assert.Contains("value=\"800\" name=\"txtCustomWidth\"", Search("a.pdf"));
            // Size stays 3 although the form sent none, so saving must keep the stored size.
            Assert.Equal("3", DataProvider.Instance().GetItem("a.pdf").Size);
            DataProvider.Instance().DeleteItem("a.pdf");
        }
    }
}
