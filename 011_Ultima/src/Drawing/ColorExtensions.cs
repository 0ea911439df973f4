using System;
using System.Drawing;
using System.Linq;

namespace Ultima.Drawing
{
    public static class ColorExtensions
    {
        /// <summary>
        /// This extension method will blend the colors together
        /// - the average of the other colors is averaged with the base color - to create a new Color.
        /// </summary>
        /// <param name="thisColor">the base/this color</param>
        /// <param name="colors">the other colors to average with color</param>
        /// <returns>A new color halfway between the base color and the average of the other colors.</returns>
        public static Color Blend(this Color thisColor, params Color[] colors)
        {
            // Each channel is the mean of the base channel and the average of the other colors,
            // e.g. R 200 with others 0 and 100 gives (50+200)/2 = 125. An empty colors array makes
            // Average throw.
            int a = Convert.ToInt32((colors.Average((c) => c.A) + thisColor.A) / 2.0);
            int r = Convert.ToInt32((colors.Average((c) => c.R) + thisColor.R) / 2.0);
            int g = Convert.ToInt32((colors.Average((c) => c.G) + thisColor.G) / 2.0);
            int b = Convert.ToInt32((colors.Average((c) => c.B) + thisColor.B) / 2.0);
            // Every channel is an average of values from 0 to 255, so the result stays within the
            // range FromArgb accepts.
            return Color.FromArgb(a, r, g, b);
        }
    }
}
