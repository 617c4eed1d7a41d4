using System;
using System.Collections;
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
            provider.AddOrUpdate(new FileModel { FileName = "data-a.pdf", Size = "12", CreateDate = date, BackgroundColor = "EEEEEE" });
            provider.AddOrUpdate(new FileModel { FileName = "data-b.pdf", CreateDate = date, PrintsAllowed = 2, AllowRemote = true });

            var names = provider.GetItems().Select(f => f.FileName).ToList();
            Assert.Contains("data-a.pdf", names);
            Assert.Contains("data-b.pdf", names);

            var b = provider.GetItem("DATA-B.pdf");
            Assert.Equal(new object[] { "data-b.pdf", null, date, 600, 600, "CCCCCC", 2, false, false, true },
                new object[] { b.FileName, b.Size, b.CreateDate, b.CustomWidth, b.CustomHeight, b.BackgroundColor, b.PrintsAllowed, b.PrintAnywhere, b.AllowCapture, b.AllowRemote });

            provider.AddOrUpdate(new FileModel { FileName = "data-b.pdf", Size = "7", CreateDate = date, CustomWidth = 800, CustomHeight = 400, BackgroundColor = "FFFFFF", PrintAnywhere = true, AllowCapture = true });
            var updated = provider.GetItem("data-b.pdf");
            Assert.Equal(b.Id, updated.Id);
            Assert.Equal(new object[] { "7", 800, 400, "FFFFFF", 0, true, true, false },
                new object[] { updated.Size, updated.CustomWidth, updated.CustomHeight, updated.BackgroundColor, updated.PrintsAllowed, updated.PrintAnywhere, updated.AllowCapture, updated.AllowRemote });

            provider.DeleteItem("data-a.pdf");
            Assert.Null(provider.GetItem("data-a.pdf"));
            Assert.Contains("data-b.pdf", provider.GetItems().Select(f => f.FileName));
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
