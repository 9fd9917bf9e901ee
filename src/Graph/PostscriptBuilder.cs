/*
 * Builds a one-page PostScript document as text in a StringBuilder, with one point per screen
 * pixel, so callers can pass the same screen coordinates they use on a panel. The constructor
 * writes the header, the prolog that defines the T text procedure, and the page setup. Callers
 * then set the pen, colour and text alignment and draw; XY flips each y against the document
 * height and the current panel offset. SetOffset opens a clipped panel, and EndPanel closes it
 * before the next panel and in Finish. Finish writes showpage and the trailer, so GetByString
 * gives the whole document only after it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Text;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// パネルの描画を PostScript 文書 (1 ピクセル = 1 ポイント) として組み立てる
    /// </summary>
    class PostscriptBuilder
    {
        /// <summary>文字の大きさ (GraphViewSettings のフォントサイズ)</summary>
        private const int FONT_SIZE = 9;
        /// <summary>DrawCircle の半径</summary>
        private const int CIRCLE_RADIUS = 3;
        /// <summary>矢じりの長さと半幅 (MsPanelGroup.DrawArrow と同じ)</summary>
        private const int HEAD_LENGTH = 4;
        private const int HEAD_HALF_WIDTH = 2;

        /// <summary>
        /// Holds the document text; each Append adds one line ending in '\n'.
        /// </summary>
        private readonly StringBuilder ps = new StringBuilder();
        /// <summary>
        /// Page size in points; height also flips every y in XY.
        /// </summary>
        private readonly int width;
        private readonly int height;
        /// <summary>今のパネルの上端 (文書の上からのピクセル数)</summary>
        private int offset;
        /// <summary>
        /// Frame bounds for DrawArrow: frameLeft starts at 0 and frameRight at the page width, so
        /// before setFramePoints the whole page counts as the frame.
        /// </summary>
        private int frameLeft;
        private int frameRight;
        /// <summary>
        /// Passed to T as Ah and Av; the default 1, -1 puts text to the right of the point and
        /// below it.
        /// </summary>
        private int alignH = 1;
        private int alignV = -1;
        /// <summary>
        /// True while a gsave from SetOffset is still open; EndPanel emits the matching grestore.
        /// </summary>
        private bool inPanel;
        /// <summary>
        /// Makes Finish run once, so a second call adds no second showpage or trailer.
        /// </summary>
        private bool finished;

        internal PostscriptBuilder(int width, int height)
        {
            this.width = width;
            this.height = height;
            this.frameRight = width;
            // The BoundingBox and the PageSize set below both equal the given pixel size.
            Append("%!PS-Adobe-3.0");
            Append("%%Creator: Glyfin");
            Append("%%BoundingBox: 0 0 " + width + " " + height);
            Append("%%Pages: 1");
            Append("%%EndComments");
            Append("%%BeginProlog");
            // x y angle h v [lines] T : 複数行の文字列を (h, v) の側に置く。h, v は PostScript の軸の向きで
            // -1 = 点の左/下, 0 = 中央, 1 = 点の右/上。幅は stringwidth で測る
            Append("/S " + FONT_SIZE + " def");
            // T pops the line array, Av and Ah, then moves the origin to x y with "3 1 roll
            // translate" and turns it by angle, so alignment works in the rotated frame.
            Append("/T { /Ls exch def /Av exch def /Ah exch def gsave 3 1 roll translate rotate");
            // Finds the widest line: it starts from 0 and keeps the larger of each stringwidth.
            Append("  0 Ls { stringwidth pop 2 copy lt { exch } if pop } forall");
            // X0 = maxWidth × (Ah − 1) / 2, e.g. width 30 gives 0 for Ah 1, −15 for Ah 0 and −30
            // for Ah −1; all lines share X0, so they stay left-aligned to each other.
            Append("  Ah 1 sub mul 2 div /X0 exch def");
            // First baseline = (Av + 1) × lines × S / 2 − 0.8 × S; with two lines, S 9 and Av 0
            // this is 1.8, and the second line falls at −7.2.
            Append("  Av 1 add Ls length S mul mul 2 div S 0.8 mul sub");
            // Each line is shown at (X0, y), then y drops by S; the last pop removes the leftover
            // y.
            Append("  Ls { 1 index X0 exch moveto show S sub } forall pop grestore } bind def");
            Append("%%EndProlog");
            Append("%%BeginSetup");
            Append("<< /PageSize [" + width + " " + height + "] >> setpagedevice");
            Append("%%EndSetup");
            Append("%%Page: 1 1");
            // Starting state: Courier at S points, black, 1-point solid lines.
            Append("/Courier findfont S scalefont setfont");
            Append("0 setgray 1 setlinewidth [] 0 setdash");
        }

        /// <summary>
        /// 次のパネルを文書の上から y の位置に高さ height で描く (結合出力用)
        /// </summary>
        internal void SetOffset(int y, int height)
        {
            // Closing the previous panel first matters because rectclip intersects the current
            // clip, so an open earlier panel would clip the new one away.
            EndPanel();
            offset = y;
            // The parameter height is the panel's and this.height is the page's; PostScript y runs
            // from the bottom, e.g. page 800 with a panel at y 400 and height 400 clips from 0 to
            // 400.
            Append("gsave 0 " + (this.height - y - height) + " " + width + " " + height + " rectclip");
            inPanel = true;
        }

        /// <summary>
        /// 矢印を収める枠の左右の x
        /// </summary>
        internal void setFramePoints(int left, int right)
        {
            frameLeft = left;
            frameRight = right;
        }

        internal void SetPen(Color color, int penWidth, DashStyle dashStyle)
        {
            setAlpha(color);
            // Widths below 1 are drawn as 1.
            int w = penWidth < 1 ? 1 : penWidth;
            string dash;
            switch (dashStyle)
            {
                // Dash lengths scale with the pen width, e.g. width 2 gives Dash "[6 2]".
                case DashStyle.Dash: dash = Dash(w, 3, 1); break;
                case DashStyle.Dot: dash = Dash(w, 1, 1); break;
                case DashStyle.DashDot: dash = Dash(w, 3, 1, 1, 1); break;
                case DashStyle.DashDotDot: dash = Dash(w, 3, 1, 1, 1, 1, 1); break;
                default: dash = "[]"; break;
            }
            Append(w + " setlinewidth " + dash + " 0 setdash");
        }

        /// <summary>
        /// 色を設定する (以後の文字と線の色)
        /// </summary>
        internal void setAlpha(Color color)
        {
            // Writes red, green and blue as fractions with at most three decimals, e.g. R 128 →
            // 0.502; Color.A is not written.
            Append(Num(color.R / 255.0) + " " + Num(color.G / 255.0) + " " + Num(color.B / 255.0) + " setrgbcolor");
        }

        internal void DrawLine(Point p1, Point p2)
        {
            Append("newpath " + XY(p1) + " moveto " + XY(p2) + " lineto stroke");
        }

        internal void DrawRectangle(Point p1, Point p2)
        {
            // The two other corners are built from p1 and p2, so any pair of opposite corners
            // gives the same outline.
            Point q1 = new Point(p2.X, p1.Y);
            Point q2 = new Point(p1.X, p2.Y);
            Append("newpath " + XY(p1) + " moveto " + XY(q1) + " lineto " + XY(p2) + " lineto "
                + XY(q2) + " lineto closepath stroke");
        }

        /// <summary>
        /// 文字の配置 (-1/0/1)。縦は画面と同じ (-1 = 点の下)、横は PostScript の x の向き (-1 = 点の左)
        /// </summary>
        internal void SetStringFormat(int h, int v)
        {
            alignH = h;
            alignV = v;
        }

        internal void DrawText(string text, Point p)
        {
            DrawText(text, p, 0);
        }

        /// <summary>
        /// 文字を p に angle 度 (反時計回り) 回して描く。"\n" で改行
        /// </summary>
        internal void DrawText(string text, Point p, int angle)
        {
            // Null or empty text writes nothing.
            if (string.IsNullOrEmpty(text))
                return;
            StringBuilder lines = new StringBuilder("[");
            // CR is dropped so "\r\n" splits like "\n"; backslashes are escaped before
            // parentheses, so the escapes added for parentheses are not doubled.
            foreach (string line in text.Replace("\r", "").Split('\n'))
            {
                lines.Append('(').Append(line.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(')');
            }
            lines.Append(']');
            // The operands go in the order T pops them: x y angle h v [lines].
            Append(XY(p) + " " + angle + " " + alignH + " " + alignV + " " + lines + " T");
        }

        /// <summary>
        /// 両矢印を描く。枠の外の端は枠の端で切り、両端とも外なら描かない (MsPanelGroup.DrawArrow と同じ)
        /// </summary>
        internal void DrawArrow(Point pS, Point pE)
        {
            // E.g. with frame 50..500, pS.X 30 and pE.X 200, the shaft runs from 50 to 200, the
            // start head is skipped and the end head is drawn.
            bool outS = !InFrame(pS.X);
            bool outE = !InFrame(pE.X);
            if (outS && outE)
                return;
            DrawLine(new Point(outS ? frameLeft : pS.X, pS.Y), new Point(outE ? frameRight : pE.X, pE.Y));
            // The start head needs the point strictly right of frameLeft and its tip, HEAD_LENGTH
            // further right, inside the frame.
            if (frameLeft < pS.X && InFrame(pS.X + HEAD_LENGTH))
            {
                DrawLine(pS, new Point(pS.X + HEAD_LENGTH, pS.Y + HEAD_HALF_WIDTH));
                DrawLine(pS, new Point(pS.X + HEAD_LENGTH, pS.Y - HEAD_HALF_WIDTH));
            }
            // The end head needs pE.X strictly between frameLeft + HEAD_LENGTH and frameRight.
            if (frameLeft + HEAD_LENGTH < pE.X && pE.X < frameRight)
            {
                DrawLine(pE, new Point(pE.X - HEAD_LENGTH, pE.Y + HEAD_HALF_WIDTH));
                DrawLine(pE, new Point(pE.X - HEAD_LENGTH, pE.Y - HEAD_HALF_WIDTH));
            }
        }

        internal void DrawCircle(Point p)
        {
            Append("newpath " + XY(p) + " " + CIRCLE_RADIUS + " 0 360 arc closepath stroke");
        }

        /// <summary>
        /// ページを閉じる
        /// </summary>
        internal void Finish()
        {
            if (finished)
                return;
            EndPanel();
            Append("showpage");
            Append("%%Trailer");
            Append("%%EOF");
            finished = true;
        }

        internal string GetByString()
        {
            return ps.ToString();
        }

        private void EndPanel()
        {
            if (inPanel)
                Append("grestore");
            inPanel = false;
        }

        private bool InFrame(int x)
        {
            return frameLeft <= x && x <= frameRight;
        }

        /// <summary>画面の座標を PostScript の座標に (y を反転)</summary>
        private string XY(Point p)
        {
            // Screen y counts from the top of the current panel, e.g. page height 800, offset 400
            // and p.Y 100 give 300.
            return p.X + " " + (height - offset - p.Y);
        }

        private static string Dash(int w, params int[] pattern)
        {
            StringBuilder sb = new StringBuilder("[");
            foreach (int d in pattern)
                sb.Append(sb.Length > 1 ? " " : "").Append(d * w);
            return sb.Append(']').ToString();
        }

        private static string Num(double d)
        {
            // Invariant culture keeps '.' as the decimal sign, which PostScript requires.
            return d.ToString("0.###", CultureInfo.InvariantCulture);
        }

        private void Append(string line)
        {
            ps.Append(line).Append('\n');
        }
    }
}
