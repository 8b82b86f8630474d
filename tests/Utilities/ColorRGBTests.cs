using System.Drawing;
using MeldaBex.Utilities.ColorUtilities;
using Xunit;

namespace MeldaBex.Tests.Utilities
{
  public class ColorRGBTests
  {
    [Theory]
    [InlineData(0.0, 1.0, 0.5, 255, 0, 0)]
    [InlineData(1.0 / 3, 1.0, 0.5, 0, 255, 0)]
    [InlineData(0.5, 0.5, 0.25, 32, 96, 96)]
    [InlineData(0.9, 1.0, 0.0, 0, 0, 0)]
    [InlineData(1.0, 1.0, 0.5, 128, 128, 128)]
    public void HslGivesRgb(double h, double s, double l, byte r, byte g, byte b)
    {
      ColorRGB color = ColorRGB.FromHSL(h, s, l);
      Assert.Equal(new[] { r, g, b, (byte)255 }, new[] { color.R, color.G, color.B, color.A });
    }

    [Fact]
    public void HslAndColorCastsRoundTrip()
    {
      ColorRGB color = ColorRGB.FromHSLA(0.5, 0.5, 0.25, 2.0);
      Assert.Equal(255, color.A);
      Assert.Equal(0.5f, color.H, 2);
      Assert.Equal(0.5f, color.S, 2);
      Assert.Equal(0.25f, color.L, 2);

      Color drawing = color;
      Assert.Equal(Color.FromArgb(255, 32, 96, 96), drawing);
      ColorRGB back = (ColorRGB)Color.FromArgb(10, 1, 2, 3);
      Assert.Equal(new byte[] { 1, 2, 3, 10 }, new[] { back.R, back.G, back.B, back.A });
      Assert.Throws<System.OverflowException>(() => ColorRGB.FromHSL(0, 0, 2));
    }
  }
}
