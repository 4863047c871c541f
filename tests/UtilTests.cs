using System.Drawing;
using System.IO;
using System.Linq;
using ValdaRio.Framework.Utils;
using Xunit;
using FontStyle = ValdaRio.Framework.Entities.FontStyle;

namespace Back.Tests
{
    public class UtilTests
    {
        [Fact]
        public void EqualTextsEncryptDifferentlyAndDecryptBack()
        {
            var first = Util.Encrypt("卡密K1", "key");
            var second = Util.Encrypt("卡密K1", "key");
            Assert.NotEqual(first, second);
            Assert.Equal("卡密K1", Util.Decrypt(first, "key"));
            Assert.Equal("卡密K1", Util.Decrypt(second, "key"));
        }

        [Fact]
        public void AStyleAndACaptchaImageReadBackAsTheyWereSaved()
        {
            Assert.Equal(Color.Black.ToArgb(), new FontStyle(new FontStyle().ToString()).Color.ToArgb());

            var file = Path.Combine(Util.MapPath("Cquery0x211"), "123456_vkey.jpg");
            Util.SaveCaptchaImage(123456, Enumerable.Repeat((byte)7, 100).ToArray());
            Util.SaveCaptchaImage(123456, new byte[] { 1, 2, 3, 4, 5 });
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, File.ReadAllBytes(file));
        }

        [Fact]
        public void TheZeroBufferCheckTellsZerosFromData()
        {
            Assert.True(Util.IsZeroBuffer(new byte[4]));
            Assert.False(Util.IsZeroBuffer(new byte[] { 0, 0, 1, 0 }));
        }
    }
}
