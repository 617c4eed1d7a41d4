/*
 * Checks the module's data provider against the site database: one test adds two files, reads them
 * back by name, replaces one and deletes both, and the other test checks that a new connection
 * arrives open.
 */
using System;
using System.Data;
using System.Linq;
using Sysato.Modules.CopySafePDF.Data;
using Xunit;

namespace CopySafePDF.Tests
{
    public class DataProviderTests
    {
        [Fact]
        public void StoresListsUpdatesAndDeletesFiles()
        {
            var provider = DataProvider.Instance();
            var date = new DateTime(2026, 12, 1, 10, 30, 0);
            provider.AddOrUpdate(new FileModel { FileName = "data-a.pdf", Size = "12", CreateDate = date });
            provider.AddOrUpdate(new FileModel { FileName = "data-b.pdf", CreateDate = date, PrintsAllowed = 2, AllowRemote = true });
            Assert.Subset(provider.GetItems().Select(f => f.FileName).ToHashSet(), new[] { "data-a.pdf", "data-b.pdf" }.ToHashSet());

            // The name is asked for in a different case than it was stored in, so finding it
            // proves the lookup by name ignores case.
            var b = provider.GetItem("DATA-B.pdf");
            // Size, width, height and colour were never set, so the null, 600, 600 and CCCCCC
            // expected here are what the provider reads back for them.
            Assert.Equal(new object[] { "data-b.pdf", null, date, 600, 600, "CCCCCC", 2, false, false, true },
                new object[] { b.FileName, b.Size, b.CreateDate, b.CustomWidth, b.CustomHeight, b.BackgroundColor, b.PrintsAllowed, b.PrintAnywhere, b.AllowCapture, b.AllowRemote });

            provider.AddOrUpdate(new FileModel { FileName = "data-b.pdf", Size = "7", CreateDate = date, CustomWidth = 800, BackgroundColor = "FFFFFF", PrintAnywhere = true });
            var updated = provider.GetItem("data-b.pdf");
            // An update replaces the whole row except its Id: b had 2 prints and remote access,
            // and the new model sets neither, so they read back as 0 and false.
            Assert.Equal(new object[] { b.Id, "7", 800, "FFFFFF", 0, true, false }, new object[] { updated.Id, updated.Size, updated.CustomWidth, updated.BackgroundColor, updated.PrintsAllowed, updated.PrintAnywhere, updated.AllowRemote });

            provider.DeleteItem("data-a.pdf");
            Assert.Null(provider.GetItem("data-a.pdf"));
            Assert.NotNull(provider.GetItem("data-b.pdf"));
            provider.DeleteItem("data-b.pdf");
        }

        [Fact]
        public void GetConnectionOpensTheSiteDatabase()
        {
            using (var connection = DataProvider.GetConnection())
                Assert.Equal(ConnectionState.Open, connection.State);
        }
    }
}
