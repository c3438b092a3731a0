using System.Drawing;

namespace obvalor
{
    /// <summary>
    /// A collection of utilities for printing.
    /// </summary>
    public class PrintUtils
    {
        /// <summary>
        /// Determines the height in points of the string with the specified width, font,
        /// and graphics context.
        /// </summary>
        /// <param name="theString">The string whose height you want.</param>
        /// <param name="printAreaWidth">The width in points of the print area where this string is printed.</param>
        /// <param name="font">The font in which the string is printed.</param>
        /// <param name="graphics">The graphics context in which the string is printed.</param>
        /// <returns>The height of the string in points.</returns>
        public static int HeightOfString(string theString, int printAreaWidth, Font font,
                                         Graphics graphics)
        {
            // Height is measured with wrapping at printAreaWidth and truncated to whole points.
            SizeF stringSize = graphics.MeasureString(theString, font, printAreaWidth);
            int theHeight = (int)stringSize.Height;
            return theHeight;
        }

        /// <summary>
        /// Determines the width in points of the string with specified the specified width, font,
        /// and graphics context.
        /// </summary>
        /// <param name="theString">The string whose height you want.</param>
        /// <param name="printAreaWidth">The width in points of the print area where this string is printed.</param>
        /// <param name="font">The font in which the string is printed.</param>
        /// <param name="graphics">The graphics context in which the string is printed.</param>
        /// <returns>The width of the string in points.</returns>
        public static int WidthOfString(string theString, int printAreaWidth, Font font,
                                         Graphics graphics)
        {
            // With a width limit, the returned width is at most about printAreaWidth; for a short
            // string it is the string's own width, which the footer uses for right alignment.
            SizeF stringSize = graphics.MeasureString(theString, font, printAreaWidth);
            int theWidth = (int)stringSize.Width;
            return theWidth;
        }

        /// <summary>
        /// Draws the string at the specified x and y origin with the specified printable width,
        /// font, and graphics context.
        /// </summary>
        /// <param name="x">The x coordinate of the origin of the string in points.</param>
        /// <param name="y">The y coordinate of the origin of the string in points.</param>
        /// <param name="theString">The string whose height you want.</param>
        /// <param name="printAreaWidth">The width in points of the print area where this string is printed.</param>
        /// <param name="font">The font in which the string is printed.</param>
        /// <param name="graphics">The graphics context in which the string is printed.</param>
        /// <returns>The height of the string in points.</returns>
        public static int DrawStringWithWidth(float x, float y, string theString, int printAreaWidth,
                                             Font font, Graphics graphics)
        {
            // The drawing rectangle uses the measured, truncated height, so the drawn text matches
            // the height returned to the caller.
            int theHeight = HeightOfString(theString, printAreaWidth, font, graphics);
            // Create rectangle for printing.
            RectangleF rect = new RectangleF(x, y, printAreaWidth, theHeight);
            // Draw the string in the rectangle to be printed.
            graphics.DrawString(theString, font, Brushes.Black, rect);
            return theHeight;
        }
    }
}
