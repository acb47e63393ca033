/*
 * Checks that each of the four FontUtil getters returns, at 9 points, a font whose Name is the
 * expected Eurostile family, so each embedded font is found.
 */
using SportsDriveRecorder.Util;
using Xunit;

namespace SportsDriveRecorder.Tests
{
    public class FontUtilTests
    {
        [Fact]
        public void TheFourEmbeddedFontsAreFoundByFamilyName()
        {
            Assert.Equal("Eurostile", FontUtil.GetFontEurostile(9f).Name);
            Assert.Equal("Eurostile-Bold", FontUtil.GetFontEurostileBold(9f).Name);
            Assert.Equal("Eurostile Extended", FontUtil.GetFontEurostileExtended(9f).Name);
            Assert.Equal("Eurostile-Normal", FontUtil.GetFontEurostileNormal(9f).Name);
        }
    }
}
