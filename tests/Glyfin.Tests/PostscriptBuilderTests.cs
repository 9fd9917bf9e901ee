/*
 * Checks that PostscriptBuilder turns a red line and a string on a 200 by 100 canvas into
 * PostScript with a bounding box, flipped y coordinates and escaped text.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Jp.Go.Renlemex.Glyfin.Graph;
using Xunit;

namespace Jp.Go.Renlemex.Glyfin.Tests
{
    public class PostscriptBuilderTests
    {
        [Fact]
        public void SmallDrawingBecomesPostscriptWithFlippedY()
        {
            PostscriptBuilder psb = new PostscriptBuilder(200, 100);
            psb.SetPen(Color.Red, 1, DashStyle.Solid);
            psb.DrawLine(new Point(10, 20), new Point(50, 40));
            psb.SetStringFormat(0, 1);
            psb.DrawText("m/z (a\\b)", new Point(100, 30));
            psb.Finish();
            string ps = psb.GetByString();

            Assert.StartsWith("%!PS", ps);
            Assert.Contains("%%BoundingBox: 0 0 200 100", ps);
            Assert.Contains("1 0 0 setrgbcolor", ps);
            // The y values are flipped against the height of 100, so the points (10,20) and
            // (50,40) become 10 80 and 50 60.
            Assert.Contains("10 80 moveto 50 60 lineto stroke", ps);
            // Text placed at y 30 lands at 70, and its parentheses and backslash are each escaped
            // with a backslash.
            Assert.Contains("100 70 0 0 1 [(m/z \\(a\\\\b\\))] T", ps);
            Assert.EndsWith("showpage\n%%Trailer\n%%EOF\n", ps);
        }
    }
}
