/*
 * Holds the drawing-area layout for the main graph window: font size, tick size, edge margins,
 * minimum area size and font name, chosen by a display-mode string. The constructor passes the
 * mode to SetInch, which fills the instance fields only for the WUXGA mode; any other string
 * leaves them as they were, which right after construction means zeros, an empty Size and a null
 * font name. The getters return these fields, with GetTop adding the info strip height and
 * GetDigits returning a fixed value, so callers read the layout without knowing the mode.
 */
using System.Drawing;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// MainGraphのサイズ設定に関するクラス
    /// </summary>
    class GraphViewSettings
    {
        /// <summary>ウィンドウの高さ：960</summary>
        internal const int HEIGHT = 960;
        /// <summary>ウィンドウの幅：950</summary>
        internal const int WIDTH = 950;
        /// <summary>スキャン番号・時間が表示される高さ：20</summary>
        internal const int INFO_HEIGHT = 20;
        /// <summary>スキャン番号・時間が表示される左端からの位置：400</summary>
        internal const int INFO_FROM_RIGHT = 400;
        /// <summary>スキャン番号・時間が表示されるウィンドウ上端からの位置：10</summary>
        internal const int INFO_Y = 10;

        /// <summary>少数点以下の表示桁数：2</summary>
        private const int DIGITS = 2;

        #region メインウィンドウ WUXGA
        /// <summary>[+][-][Default][Up][Down][Assign][Delete][Fix]ボタンの高さ：22</summary>
        private const int WUXGA_BUTTON_HEIGHT = 22;
        /// <summary>[+][-][Default][Up][Down][Assign][Delete][Fix]ボタンの幅：10</summary>
        private const int WUXGA_BUTTON_WIDTH = 10;
        /// <summary>描面領域のフォントサイズ</summary>
        private const int WUXGA_FONT_SIZE = 9;
        /// <summary>目盛りの大きさ</summary>
        private const int WUXGA_TICK_SIZE = 3;
        /// <summary>描面領域左端からの位置</summary>
        private const int WUXGA_LEFT = 45;
        /// <summary>描面領域上端からの位置</summary>
        private const int WUXGA_TOP = 18;
        /// <summary>描面領域右端からの位置</summary>
        private const int WUXGA_RIGHT = 27;
        /// <summary>描面領域下端からの位置</summary>
        private const int WUXGA_BOTTOM = 27;
        /// <summary>描面領域の最小サイズ・幅</summary>
        private const int WUXGA_MIN_WIDTH = 50;
        /// <summary>描面領域の最小サイズ・高さ</summary>
        private const int WUXGA_MIN_HEIGHT = 100;
        #endregion

        /// <summary>WUXGAの識別用文</summary>
        internal static string WUXGA = "WUXGA";
        /// <summary>SXGAの識別用文</summary>
        internal static string SXGA = "SXGA";
        /// <summary>XGAの識別用文</summary>
        internal static string XGA = "XGA";

        /// <summary>グラフ描面領域のフォント名</summary>
        internal static string COURIER_NEW = "Courier New";
        /// <summary>[+]ボタンの表示</summary>
        internal static string BUTTON_MINIMIZE = "[+]";
        /// <summary>[-]ボタンの表示</summary>
        internal static string BUTTON_NOT_MINIMIZE = "[-]";
        /// <summary>[Default]ボタンの表示</summary>
        internal static string BUTTON_DEFAULT = "default";
        /// <summary>[Up]ボタンの表示</summary>
        internal static string BUTTON_UP = "up";
        /// <summary>[Down]ボタンの表示</summary>
        internal static string BUTTON_DOWN = "down";
        /// <summary>[Assign]ボタンの表示</summary>
        internal static string BUTTON_ASSIGN = "assign";
        /// <summary>[Delete]ボタンの表示</summary>
        internal static string BUTTON_DELETE = "delete";
        /// <summary>[Fix]ボタンの表示</summary>
        internal static string BUTTON_FIX = "fix";
        /// <summary>[OK]ボタンの表示</summary>
        internal static string BUTTON_OK = "OK";
        /// <summary>[Cancel]ボタンの表示</summary>
        internal static string BUTTON_CANCEL = "Cancel";
        /// <summary>グラフの背景色</summary>
        internal static Color GRAPH_BACKGROUND = Color.FromArgb(255, 255, 234, 218);

        /// <summary>フォントサイズ</summary>
        private int fontSize;
        /// <summary>目盛の大きさ</summary>
        private int tickSize;
        /// <summary>描面領域の左端からの位置</summary>
        private int left;
        /// <summary>描面領域の上端からの位置</summary>
        private int top;
        /// <summary>描面領域の右端からの位置</summary>
        private int right;
        /// <summary>描面領域の下端からの位置</summary>
        private int bottom;
        /// <summary>描面領域の最小サイズ</summary>
        private Size minSize;
        /// <summary>描面領域のフォント名</summary>
        private string fontName;

        /// <summary>
        /// GraphViewSettingsのクラスをインスタンス化する
        /// </summary>
        /// <param name="mode">表示モード：WUXGA</param>
        internal GraphViewSettings(string mode)
        {
            // Because of this call, a WUXGA instance is ready to use without a separate SetInch
            // call.
            this.SetInch(mode);
        }

        /// <summary>
        /// 表示モードに応じた設定値をセットする
        /// </summary>
        /// <param name="mode">表示モード：WUXGA</param>
        internal void SetInch(string mode)
        {
            // String == compares contents case-sensitively, so only exactly "WUXGA" matches;
            // "SXGA", "XGA" or "wuxga" skip the block and keep the previous values, so calling
            // SetInch with them after WUXGA changes nothing.
            if (mode == WUXGA)
            {
                fontSize = WUXGA_FONT_SIZE;
                tickSize = WUXGA_TICK_SIZE;
                left = WUXGA_LEFT;
                top = WUXGA_TOP;
                right = WUXGA_RIGHT;
                bottom = WUXGA_BOTTOM;
                // Size takes width then height, giving a minimum of 50 wide by 100 high.
                minSize = new Size(WUXGA_MIN_WIDTH, WUXGA_MIN_HEIGHT);
                fontName = COURIER_NEW;
            }
        }

        /// <summary>
        /// フォントサイズを返す
        /// </summary>
        /// <returns>イメージする表示用のフォントサイズ</returns>
        internal int GetFontSize()
        {
            // Zero if SetInch never matched WUXGA.
            return fontSize;
        }

        /// <summary>
        /// 目盛りのサイズを返す
        /// </summary>
        /// <returns>目盛りのサイズ</returns>
        internal int GetTickSize()
        {
            // 3 in WUXGA mode, otherwise 0.
            return tickSize;
        }

        /// <summary>
        /// 描面領域左端からの位置を返す
        /// </summary>
        /// <returns>描面領域左端位置</returns>
        internal int GetLeft()
        {
            // Returned as stored, 45 in WUXGA mode.
            return left;
        }

        /// <summary>
        /// 描面領域上端からの位置を返す
        /// </summary>
        /// <returns>描面領域上端位置</returns>
        internal int GetTop()
        {
            // The strip showing scan number and time sits above the drawing area, so its height is
            // added: in WUXGA mode 18 + 20 gives 38.
            return top + INFO_HEIGHT;
        }

        /// <summary>
        /// 描面領域右端からの位置を返す
        /// </summary>
        /// <returns>描面領域右端位置</returns>
        internal int GetRight()
        {
            // Offset from the right edge, 27 in WUXGA mode, returned without the adjustment GetTop
            // applies.
            return right;
        }

        /// <summary>
        /// 描面領域下端からの位置を返す
        /// </summary>
        /// <returns>描面領域下端位置</returns>
        internal int GetBottom()
        {
            return bottom;
        }

        /// <summary>
        /// 描面領域最小サイズを返す
        /// </summary>
        /// <returns>描面領域の最小サイズ</returns>
        internal Size GetMinSize()
        {
            // Size.Empty, 0 by 0, when the mode was not WUXGA.
            return minSize;
        }

        /// <summary>
        /// 描面領域フォント名を返す
        /// </summary>
        /// <returns>描面領域のフォント名</returns>
        internal string GetFontName()
        {
            // Null when the mode was not WUXGA; otherwise "Courier New".
            return fontName;
        }


        /// <summary>
        /// 少数点以下の表示桁数を返す
        /// </summary>
        /// <returns>2</returns>
        internal int GetDigits()
        {
            // Independent of the display mode and of SetInch.
            return DIGITS;
        }
    }
}
