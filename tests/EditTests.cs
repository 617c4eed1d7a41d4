/*
 * Drives the module's edit page through the Site helper: after emptying the file list, it adds two
 * files, each with a small PDF in the upload folder. It then presses each row's Delete button and
 * checks that the row and the file on disk both go, ending on the empty-list message.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Sysato.Modules.CopySafePDF.Data;
using Xunit;

namespace CopySafePDF.Tests
{
    public class EditTests
    {
        static string Delete(string page, string fileName)
        {
            // The lazy match stops at the first Delete button after the file's cell, which is that
            // row's own; group 1 is the button's name, which is posted to press it.
            var button = Regex.Match(page, fileName + "</td>[\\s\\S]*?name=\"([^\"]+)\" value=\"Delete\"").Groups[1].Value;
            return Site.Post("Default.aspx?ctl=Edit&mid=1", page, button).Text();
        }

        [Fact]
        public void ListsTheFilesDeletesEachWithItsFileAndThenShowsTheEmptyList()
        {
            var provider = DataProvider.Instance();
            provider.GetItems().ForEach(file => provider.DeleteItem(file.FileName));
            foreach (var name in new[] { "edit-a.pdf", "edit-b.pdf" })
            {
                provider.AddOrUpdate(new FileModel { FileName = name, Size = "1", CreateDate = DateTime.UtcNow });
                File.WriteAllText(Site.UploadFolder + name, "%PDF-1.4");
            }
            Site.Get("Default.aspx");
            var page = Site.Get("Default.aspx?ctl=Edit&mid=1");
            Assert.Contains("<td>edit-a.pdf</td>", page);
            Assert.Contains("<td>edit-b.pdf</td>", page);
            Assert.DoesNotContain("No PDF files", page);

            page = Delete(page, "edit-a.pdf");
            Assert.DoesNotContain("edit-a.pdf", page);
            Assert.Contains("<td>edit-b.pdf</td>", page);
            Assert.False(File.Exists(Site.UploadFolder + "edit-a.pdf"));
            Assert.True(File.Exists(Site.UploadFolder + "edit-b.pdf"));

            Assert.Contains("No PDF files have been uploaded yet.", Delete(page, "edit-b.pdf"));
            Assert.False(File.Exists(Site.UploadFolder + "edit-b.pdf"));
        }
    }
}
