using GPSTEST;
using Xunit;

namespace WpfApplication1.Tests
{
    public class GPSUtilTests
    {
        [Fact]
        public void BeijingMovesByTheGcj02Offset()
        {
            double[] shifted = GPSUtil.gps84_To_Gcj02(39.9087, 116.3975);

            Assert.InRange(shifted[0] - 39.9087, 0.0011, 0.0017);
            Assert.InRange(shifted[1] - 116.3975, 0.0059, 0.0065);
        }

        [Fact]
        public void PointAbroadIsNotShifted()
        {
            Assert.Equal(new[] { 48.8584, 2.2945 }, GPSUtil.gps84_To_Gcj02(48.8584, 2.2945));
        }

        [Theory]
        [InlineData(39.9087, 116.3975, false)]
        [InlineData(48.8584, 2.2945, true)]
        [InlineData(39.9, 138.0, true)]
        [InlineData(56.0, 116.0, true)]
        [InlineData(0.5, 116.0, true)]
        public void OutOfChinaAnswersBothSides(double lat, double lon, bool outside)
        {
            Assert.Equal(outside, GPSUtil.outOfChina(lat, lon));
        }
    }
}
