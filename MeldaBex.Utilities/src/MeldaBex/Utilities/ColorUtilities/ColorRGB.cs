/*
 * Mutable RGBA colour held as four bytes that converts to and from System.Drawing.Color. It can be
 * built from HSL values in the 0..1 range, and its H, S and L properties read those values back
 * through Color's own hue, saturation and brightness methods. The default constructor gives opaque
 * white.
 */
using System;
using System.Drawing;

namespace MeldaBex.Utilities.ColorUtilities
{
    public class ColorRGB
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public ColorRGB()
        {
            this.R = 255;
            this.G = 255;
            this.B = 255;
            this.A = 255;
        }

        public ColorRGB(Color value)
        {
            this.R = value.R;
            this.G = value.G;
            this.B = value.B;
            this.A = value.A;
        }

        /// <summary>
        /// The conversion to Color is implicit because it cannot fail. The conversion from Color is
        /// explicit, which makes callers write a cast for it.
        /// </summary>
        public static implicit operator Color(ColorRGB rgb)
        {
            return Color.FromArgb(rgb.A, rgb.R, rgb.G, rgb.B);
        }

        public static explicit operator ColorRGB(Color c)
        {
            return new ColorRGB(c);
        }

        public static ColorRGB FromHSL(double H, double S, double L)
        {
            return ColorRGB.FromHSLA(H, S, L, 1.0);
        }

        public static ColorRGB FromHSLA(double H, double S, double L, double A)
        {
            // A is only capped at 1.0. A negative A, or H, S or L values that push a channel
            // outside 0..255, make Convert.ToByte throw OverflowException.
            if (A > 1.0)
                A = 1.0;
            // For example, H=0, S=1 and L=0.5 give max 1.0 and min 0. That is sextant 0 with
            // fraction 0, so the result is (255,0,0).
            double max = L <= 0.5 ? L * (1.0 + S) : L + S - L * S;
            double red = L;
            double green = L;
            double blue = L;
            // max is 0 when L is 0, and then every channel stays at L, giving black.
            if (max > 0.0)
            {
                double min = L + L - max;
                double saturation = (max - min) / max;
                double hue6 = H * 6.0;
                // H=0.25 with S=1 and L=0.5 gives hue6 1.5, so sextant 1 with fraction 0.5. That
                // makes red 0.5, green 1 and blue 0, giving (128,255,0), because Convert.ToByte
                // rounds 127.5 to the even 128. An H of exactly 1.0 gives sextant 6, which falls
                // to the default case and leaves a gray of L.
                int sextant = (int)hue6;
                double fraction = hue6 - sextant;
                double step = max * saturation * fraction;
                double rising = min + step;
                double falling = max - step;
                switch (sextant)
                {
                    case 0:
                        red = max;
                        green = rising;
                        blue = min;
                        break;
                    case 1:
                        red = falling;
                        green = max;
                        blue = min;
                        break;
                    case 2:
                        red = min;
                        green = max;
                        blue = rising;
                        break;
                    case 3:
                        red = min;
                        green = falling;
                        blue = max;
                        break;
                    case 4:
                        red = rising;
                        green = min;
                        blue = max;
                        break;
                    case 5:
                        red = max;
                        green = min;
                        blue = falling;
                        break;
                    default:
                        break;
                }
            }
            return new ColorRGB()
            {
                R = Convert.ToByte(red * byte.MaxValue),
                G = Convert.ToByte(green * byte.MaxValue),
                B = Convert.ToByte(blue * byte.MaxValue),
                A = Convert.ToByte(A * byte.MaxValue)
            };
        }

        public float H
        {
            get
            {
                // GetHue returns degrees from 0 to 360, so dividing by 360 matches the 0..1 H
                // scale used by FromHSLA.
                return ((Color)this).GetHue() / 360f;
            }
        }

        public float S
        {
            get
            {
                return ((Color)this).GetSaturation();
            }
        }

        public float L
        {
            get
            {
                return ((Color)this).GetBrightness();
            }
        }
    }
}
