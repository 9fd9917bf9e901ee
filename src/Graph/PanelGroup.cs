/*
 * Shared base for a graph panel: a row of buttons on top and, below it, a white panel holding a
 * picture box, all inside parentPanel. It keeps one pen, font, brush and StringFormat that the
 * Draw helpers reuse, so each draw uses whatever SetPen, SetFontBrush and SetStringFormat set
 * last. Subclasses must set graphView and parentPanel before the layout helpers run, and pictBox
 * before GetCoordsSize. At minimized height the panel under the buttons hides itself, and leaving
 * minimize mode unlocks the panel in graphView's split container.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// グラフパネル(ボタン列＋ピクチャーボックス)の共通部分
    /// BpcTicPanelGroup・MsPanelGroupの親クラス
    /// </summary>
    class PanelGroup
    {
        /// <summary>ボタンの高さ：最小化したパネル(19)にボタン列が収まる高さ</summary>
        private const int BUTTON_HEIGHT = 19;
        /// <summary>矢印の先の長さ</summary>
        private const int ARROW_LENGTH = 4;
        /// <summary>矢印の先の幅(片側)</summary>
        private const int ARROW_WIDTH = 2;
        /// <summary>選択マークの円の半径</summary>
        private const int CIRCLE_RADIUS = 3;
        /// <summary>この高さ以下のパネルは最小化(ボタン列だけを見せる)</summary>
        private const int MINIMIZED_HEIGHT = 26;

        #region フィールド
        protected GraphView graphView;
        /// <summary>
        /// Index of this panel, used both for the split container and as the index into
        /// graphView.SaveHeightMinimum.
        /// </summary>
        protected int id;

        protected Panel parentPanel;
        protected Panel basePanel;
        protected PictureBox pictBox;
        protected Button minimizeButton;
        protected Button upButton;
        protected Button downButton;
        protected Button defaultButton;
        /// <summary>ボタンの幅の単位(ボタン幅＝(文字数＋1)×buttonWidth)</summary>
        protected int buttonWidth;
        /// <summary>
        /// Set to BUTTON_HEIGHT in the constructor; panels and picture boxes start this far down.
        /// </summary>
        protected int buttonHeight;

        /// <summary>
        /// Shared by every DrawText call; its alignment is whatever SetStringFormat set last.
        /// </summary>
        protected StringFormat stringFormat;
        protected Pen pen;
        /// <summary>
        /// Once a font is set through SetFontBrush it is owned here, and SetFontBrush disposes the
        /// one it replaces.
        /// </summary>
        protected Font font;
        private Brush brush;

        /// <summary>グラフ本体の画像</summary>
        protected Bitmap bitmapBase;
        /// <summary>マウス表示を重ねた画像</summary>
        protected Bitmap bitmapUser;

        protected List<Point> values;
        protected List<Color> colors;
        protected List<string> polarities;
        protected List<string> informations;
        protected List<StringPoint> labels;
        protected List<Point> xScales;
        protected List<StringPoint> xScaleTexts;
        protected List<Point> yScales;
        protected List<StringPoint> yScaleTexts;
        protected string xLabel;
        protected string yLabel;
        protected List<StringPoints> glycoaminos;

        protected bool isUpDown;
        protected bool isUseDifferent;
        protected bool isFocus;
        protected bool isMinimizeMode;
        protected bool isLeftMouseDown;
        protected int intensityLevel;
        protected int diffRepresentativeID;

        /// <summary>マウス位置</summary>
        protected Point pM;
        /// <summary>左ボタンを押した位置</summary>
        protected Point pLeftD;
        /// <summary>左ボタンを離した位置</summary>
        protected Point pLeftU;
        /// <summary>前回左ボタンを離した位置</summary>
        protected Point pOldLeftU;
        /// <summary>右ボタンを離した位置</summary>
        protected Point pRightU;
        protected Point downCoordsPoint;
        protected Point upCoordsPoint;
        #endregion

        /// <summary>
        /// Only drawing defaults are made here; subclasses assign graphView, parentPanel and the
        /// controls.
        /// </summary>
        internal PanelGroup()
        {
            buttonHeight = BUTTON_HEIGHT;
            stringFormat = new StringFormat();
            pen = new Pen(Color.Black, 1);
            font = SystemFonts.DefaultFont;
            brush = Brushes.Black;
            diffRepresentativeID = -1;
        }

        #region GraphViewから呼ばれる
        internal bool IsFocus
        {
            set { isFocus = value; }
        }

        internal bool GetIsMinimizeMode()
        {
            return isMinimizeMode;
        }

        /// <summary>
        /// 最小化状態をセットする(解除時はパネルの固定と最小化前の高さの記録も解除)
        /// </summary>
        internal void SetIsMinimizeMode(bool isMinimizeMode)
        {
            this.isMinimizeMode = isMinimizeMode;
            if (minimizeButton != null)
            {
                minimizeButton.Text = isMinimizeMode ? GraphViewSettings.BUTTON_MINIMIZE : GraphViewSettings.BUTTON_NOT_MINIMIZE;
            }
            // Only when leaving minimize mode: the panel is unlocked in the split container and
            // its saved height entry is reset to 0; the Count check skips ids that have no entry.
            if (!isMinimizeMode && graphView != null)
            {
                graphView.GetSplitContainerGroup().SetPanelNotFixed(id);
                if (id < graphView.SaveHeightMinimum.Count)
                {
                    graphView.SaveHeightMinimum[id] = 0;
                }
            }
        }

        /// <summary>
        /// パネルの高さ(ボタン列を含む)
        /// </summary>
        internal int GetHeight()
        {
            // Read from parentPanel, so the button row is included.
            return parentPanel.Height;
        }
        #endregion

        #region コントロールの設定
        protected void DoButtonSettings(Button button, int x, int y, string text, GraphView graphView)
        {
            button.Location = new Point(x, y);
            // Width grows with text length: 2 characters with buttonWidth 8 give (2+1)*8 = 24
            // pixels, so buttonWidth must be set before this call.
            button.Size = new Size((text.Length + 1) * buttonWidth, buttonHeight);
            // A new Font, one point smaller than the graph settings, is created for each button.
            button.Font = new Font(graphView.GetSettings().GetFontName(), graphView.GetSettings().GetFontSize() - 1);
            button.Padding = new Padding(0);
            button.Margin = new Padding(0);
            button.TextAlign = ContentAlignment.MiddleCenter;
            button.Text = text;
            button.TabStop = false;
            button.UseVisualStyleBackColor = true;
        }

        /// <summary>
        /// ボタン列の下にパネルを置き、親パネルのサイズに追従させる(最小化中は隠す)
        /// </summary>
        protected void DoPanelSettings(Panel panel, int width, int height)
        {
            // Placed just under the button row; negative sizes are raised to 0.
            panel.Location = new Point(0, buttonHeight);
            panel.Size = new Size(Math.Max(width, 0), Math.Max(height, 0));
            panel.TabStop = false;
            panel.BackColor = Color.White;
            Panel parent = parentPanel;
            // Hidden when the parent is 26 pixels tall or less, so a minimized panel shows only
            // its buttons.
            panel.Visible = parent.Height > MINIMIZED_HEIGHT;
            // The handler captures panel and parent and refits the panel to the parent's client
            // area minus the button row on every resize; each call to this method adds another
            // handler.
            parent.Resize += delegate(object sender, EventArgs e)
            {
                panel.Size = new Size(Math.Max(parent.ClientSize.Width, 0), Math.Max(parent.ClientSize.Height - buttonHeight, 0));
                panel.Visible = parent.Height > MINIMIZED_HEIGHT;
            };
        }

        protected void DoPictureBoxSettings(PictureBox pictureBox)
        {
            pictureBox.Location = new Point(0, 0);
            pictureBox.Size = GetPictureBoxSize();
            pictureBox.BackColor = Color.White;
            pictureBox.TabStop = false;
        }

        /// <summary>
        /// ピクチャーボックスのサイズ：親パネルからボタン列を除いた大きさ(最小サイズ以上)
        /// </summary>
        protected Size GetPictureBoxSize()
        {
            Size minSize = graphView.GetSettings().GetMinSize();
            int width = parentPanel.ClientSize.Width;
            int height = parentPanel.ClientSize.Height - buttonHeight;
            // Each side is at least the settings' minimum and at least 1: a client area of 400x219
            // with minimum 100x50 gives 400x200, and 400x40 gives 400x50.
            return new Size(Math.Max(width, Math.Max(minSize.Width, 1)), Math.Max(height, Math.Max(minSize.Height, 1)));
        }

        /// <summary>
        /// 枠内(座標領域)のサイズ：ピクチャーボックスから上下左右の余白を除いた大きさ
        /// </summary>
        protected Size GetCoordsSize()
        {
            GraphViewSettings settings = graphView.GetSettings();
            // The margins come from the settings; a box 400 wide with left 60 and right 20 leaves
            // 320. Both sides are kept at least 1.
            int width = pictBox.Width - settings.GetLeft() - settings.GetRight();
            int height = pictBox.Height - settings.GetTop() - settings.GetBottom();
            return new Size(Math.Max(width, 1), Math.Max(height, 1));
        }

        /// <summary>
        /// 2点を対角とする矩形(幅・高さ0はクリック)
        /// </summary>
        protected Rectangle GetRectangle(Point p1, Point p2)
        {
            // The corners are normalised so width and height are never negative: (10,40) and
            // (30,20) give x 10, y 20, width 20, height 20.
            return new Rectangle(Math.Min(p1.X, p2.X), Math.Min(p1.Y, p2.Y), Math.Abs(p1.X - p2.X), Math.Abs(p1.Y - p2.Y));
        }
        #endregion

        #region 描画
        protected void SetPen(Color color, int width, DashStyle dashStyle)
        {
            // Changes the shared pen in place, so later draws keep these settings until the next
            // call.
            pen.Color = color;
            pen.Width = width;
            pen.DashStyle = dashStyle;
        }

        protected void SetFontBrush(Font font, Brush brush)
        {
            // The old font is disposed when a different one replaces it, so a font handed in here
            // must not be used elsewhere once it has been replaced.
            if (this.font != null && this.font != font)
                this.font.Dispose();
            this.font = font;
            this.brush = brush;
        }

        /// <summary>
        /// 文字の配置(-1:Near 0:Center 1:Far)
        /// </summary>
        /// <param name="horizontal">横方向</param>
        /// <param name="vertical">縦方向</param>
        protected void SetStringFormat(int horizontal, int vertical)
        {
            stringFormat.Alignment = ToAlignment(horizontal);
            stringFormat.LineAlignment = ToAlignment(vertical);
        }

        private static StringAlignment ToAlignment(int value)
        {
            // Any negative value maps to Near and any positive one to Far, not just -1 and 1.
            if (value < 0) return StringAlignment.Near;
            if (value > 0) return StringAlignment.Far;
            return StringAlignment.Center;
        }

        protected void DrawLine(Graphics g, Point p1, Point p2)
        {
            g.DrawLine(pen, p1, p2);
        }

        protected void DrawRectangle(Graphics g, Point p1, Point p2)
        {
            g.DrawRectangle(pen, GetRectangle(p1, p2));
        }

        protected void DrawText(Graphics g, string text, Point p)
        {
            g.DrawString(text, font, brush, p, stringFormat);
        }

        /// <summary>
        /// 点pを中心に回転させて文字を描画(-90で下から上へ)
        /// </summary>
        protected void DrawText(Graphics g, string text, Point p, int angle)
        {
            // The graphics state is saved and restored so the translation and rotation don't carry
            // over to later drawing on g.
            GraphicsState state = g.Save();
            g.TranslateTransform(p.X, p.Y);
            g.RotateTransform(angle);
            // Drawn at the translated origin, so the StringFormat alignment is relative to p; with
            // angle -90 the text reads from bottom to top.
            g.DrawString(text, font, brush, 0, 0, stringFormat);
            g.Restore(state);
        }

        /// <summary>
        /// 文字を描画(isBackgroundなら文字の範囲を背景色で塗ってから描く)
        /// </summary>
        protected void DrawText(Graphics g, string text, Point p, bool isBackground)
        {
            if (isBackground && !string.IsNullOrEmpty(text))
            {
                // Measured with the same font and format, so the filled box matches the drawn
                // text.
                SizeF size = g.MeasureString(text, font, new PointF(p.X, p.Y), stringFormat);
                float x = p.X;
                float y = p.Y;
                // The box origin is moved back to match the alignment: centred text 40 wide at x
                // 100 starts at 80, and right-aligned text starts at 60.
                if (stringFormat.Alignment == StringAlignment.Center) x -= size.Width / 2;
                else if (stringFormat.Alignment == StringAlignment.Far) x -= size.Width;
                if (stringFormat.LineAlignment == StringAlignment.Center) y -= size.Height / 2;
                else if (stringFormat.LineAlignment == StringAlignment.Far) y -= size.Height;
                // 半透明で塗り、行間の狭い複数行でも前の行の文字を隠さない
                using (SolidBrush background = new SolidBrush(Color.FromArgb(160, GraphViewSettings.GRAPH_BACKGROUND)))
                {
                    g.FillRectangle(background, x, y, size.Width, size.Height);
                }
            }
            // The text itself is drawn whether or not a background was filled.
            DrawText(g, text, p);
        }

        /// <summary>
        /// 点pを中心に小さな円を描く(選択された注釈の両端)
        /// </summary>
        protected void DrawCircle(Graphics g, Point p)
        {
            // Bounding square of 2 × 3 = 6 pixels, centred on p.
            g.DrawEllipse(pen, p.X - CIRCLE_RADIUS, p.Y - CIRCLE_RADIUS, CIRCLE_RADIUS * 2, CIRCLE_RADIUS * 2);
        }

        /// <summary>
        /// 両端に矢じりのある線を描く
        /// </summary>
        internal virtual void DrawArrow(Graphics g, Point pS, Point pE)
        {
            // The shaft is drawn even when the two ends coincide; the heads are skipped then,
            // because no direction can be normalised.
            g.DrawLine(pen, pS, pE);
            double dx = pE.X - pS.X;
            double dy = pE.Y - pS.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length == 0) return;
            // Unit vector from pS to pE; the end head gets the reversed vector, so both heads
            // point outward.
            dx /= length;
            dy /= length;
            DrawArrowHead(g, pS, dx, dy);
            DrawArrowHead(g, pE, -dx, -dy);
        }

        private void DrawArrowHead(Graphics g, Point p, double dx, double dy)
        {
            // Each barb ends ARROW_LENGTH along the direction and ARROW_WIDTH to one side: for p
            // (10,0) and direction (-1,0) the barbs end at (6,-2) and (6,2).
            g.DrawLine(pen, p, new Point((int)Math.Round(p.X + dx * ARROW_LENGTH - dy * ARROW_WIDTH), (int)Math.Round(p.Y + dy * ARROW_LENGTH + dx * ARROW_WIDTH)));
            g.DrawLine(pen, p, new Point((int)Math.Round(p.X + dx * ARROW_LENGTH + dy * ARROW_WIDTH), (int)Math.Round(p.Y + dy * ARROW_LENGTH - dx * ARROW_WIDTH)));
        }
        #endregion
    }
}
