using System.Collections;
using Sysato.Modules.CopySafePDF.Data;
using Xunit;

namespace CopySafePDF.Tests
{
    public class RuleTests
    {
        [Fact]
        public void ConfigGivesDefaultsForMissingSettingsAndReadsStoredOnes()
        {
            CopySafeConfig.Settings = new Hashtable();
            Assert.Equal(new object[] { "images/copysafe-pdf/", 4000, "2", "", "EEEEEE", true, true, true },
                new object[] { CopySafeConfig.UploadFolder, CopySafeConfig.MaxSize, CopySafeConfig.Mode, CopySafeConfig.Language, CopySafeConfig.Color, CopySafeConfig.AllowIE, CopySafeConfig.AllowChrome, CopySafeConfig.AllowASPS });

            CopySafeConfig.Settings = new Hashtable { { "UploadFolder", "files/" }, { "MaxSize", "12" }, { "Mode", "1" }, { "IE", "False" }, { "Chrome", "True" } };
            Assert.Equal(new object[] { "files/", 12, "1", false, true }, new object[] { CopySafeConfig.UploadFolder, CopySafeConfig.MaxSize, CopySafeConfig.Mode, CopySafeConfig.AllowIE, CopySafeConfig.AllowChrome });

            // A stored value that is no number or boolean reads as 0 or false, not as the default.
            CopySafeConfig.Settings = new Hashtable { { "MaxSize", "large" }, { "ASPS", "yes" } };
            Assert.Equal(0, CopySafeConfig.MaxSize);
            Assert.False(CopySafeConfig.AllowASPS);
        }

        [Fact]
        public void TheTagLeavesAZeroWidthOrHeightEmpty()
        {
            var file = new FileModel { FileName = "a.pdf", CustomWidth = 0, PrintsAllowed = 3, AllowRemote = true };
            Assert.Equal("[copysafepdf name='a.pdf' width='' height='600' prints_allowed='3' print_anywhere='0' allow_capture='0' allow_remote='1' background='CCCCCC']", file.CopySafeData);
        }
    }
}
