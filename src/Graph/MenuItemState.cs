/*
 * Holds the state of one menu entry for a graph: its menu level, a graph type code, an MS level
 * and a polarity code, all fixed at construction. GetText turns that combination into the entry's
 * label, with the menu level choosing which of the other codes decides the text. The getters
 * expose the raw codes, and Print writes them to the console together with the label.
 */
using System;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// メニューの一状態を保持するクラス
    /// </summary>
    class MenuItemState
    {
        /// <summary>
        /// ベースピークのお題
        /// </summary>
        private const string L1_BPC = "Base Peak";
        /// <summary>
        /// 合計イオンクロマトグラムのお題
        /// </summary>
        private const string L1_TIC = "Total Ion Current";
        /// <summary>
        /// 極性のお題
        /// </summary>
        private const string L1_POLARITY = "Polarity";
        /// <summary>
        /// 質量分析の多段階解析のお題
        /// </summary>
        private const string L2_LEVEL = "MsLevel ";
        /// <summary>
        /// 正極を利用するお題
        /// </summary>
        private const string L2_PLUS = "+";
        /// <summary>
        /// 負極を利用するお題
        /// </summary>
        private const string L2_MINUS = "-";
        /// <summary>
        /// 正負を利用するお題
        /// </summary>
        private const string L2_PLUS_MINUS = "+/-";
        /// <summary>
        /// 正極を利用するお題[2列目]
        /// </summary>
        private const string L3_PLUS = "+";
        /// <summary>
        /// 負極を利用するお題[2列目]
        /// </summary>
        private const string L3_MINUS = "-";
        /// <summary>
        /// 正負を利用するお題[2列目]
        /// </summary>
        private const string L3_PLUS_MINUS = "+/-";
        /// <summary>
        /// 質量検査器選択のお題
        /// </summary>
        private const string L1_SELECTMS = "SelectMS";

        /// <summary>
        /// 何番目のメニューかを判断する項目
        /// </summary>
        private int menuLevel;
        /// <summary>
        /// 質量検査器の多段階階層を判断する項目
        /// </summary>
        private int msLevel;
        /// <summary>
        /// 極性の使用状態を判断する項目
        /// </summary>
        private int usePolarity;
        /// <summary>
        /// 設定するグラフの変化項目
        /// </summary>
        private int typeOfBPCTICGraph;

        /// <summary>
        /// Graph type code as given to the constructor; GetText reads 0 as base peak, 1 as total
        /// ion current and 2 as MS selection.
        /// </summary>
        internal int GetTypeOfBPCTICGraph()
        {
            return typeOfBPCTICGraph;
        }

        /// <summary>
        /// メニューアイテムを質問します
        /// </summary>
        /// <returns>メニューの状態</returns>
        internal int GetMenuLevel()
        {
            return menuLevel;
        }

        /// <summary>
        /// True only for graph type code 1; every other code, including unexpected ones, gives
        /// false.
        /// </summary>
        internal bool GetIsTic()
        {
            if (typeOfBPCTICGraph == 1)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 質量検査器の多段階階層を質問します
        /// </summary>
        /// <returns>取得情報</returns>
        internal int GetMsLevel()
        {
            return msLevel;
        }
        /// <summary>
        /// 極性の使用状態を質問します
        /// </summary>
        /// <returns>取得情報</returns>
        internal int GetUsePolarity()
        {
            return usePolarity;
        }
        /// <summary>
        /// メンバー変数の初期化
        /// </summary>
        /// <param name="menuLevel">指定メニュー階層</param>
        /// <param name="gType">グラフの種類</param>
        /// <param name="msLevel">質量検査器の階層</param>
        /// <param name="usePolarity">極性の状態</param>
        internal MenuItemState(int menuLevel, int gType, int msLevel, int usePolarity)
        {
            // No checks are made here, so out-of-range codes are kept and only show up later as an
            // empty label from GetText.
            this.menuLevel = menuLevel;
            typeOfBPCTICGraph = gType;
            this.msLevel = msLevel;
            this.usePolarity = usePolarity;
        }

        /// <summary>
        /// メニューのタイトルを返す
        /// </summary>
        /// <returns>メニューのタイトル</returns>
        internal string GetText()
        {
            // Level 1 entries are top-level choices; a polarity code other than -1 takes
            // precedence over the graph type, so such an entry is always labelled as polarity.
            if (menuLevel == 1)
            {
                if (this.usePolarity != -1)
                {
                    return MenuItemState.L1_POLARITY;
                }
                // A graph type code outside 0 to 2 matches no branch here and falls through to the
                // empty string at the end.
                if (typeOfBPCTICGraph == 0)
                {
                    return MenuItemState.L1_BPC;
                }
                else if (typeOfBPCTICGraph == 1)
                {
                    return MenuItemState.L1_TIC;
                }
                else if(typeOfBPCTICGraph == 2)
                    return L1_SELECTMS;
            }
            else if (menuLevel == 2)
            {
                // At level 2 a polarity code of 0, 1 or 2 gives the sign label; any other code
                // makes the entry an MS level entry, e.g. msLevel 2 gives "MsLevel 2".
                if (this.usePolarity == 0)
                {
                    return MenuItemState.L2_PLUS;
                }
                else if (this.usePolarity == 1)
                {
                    return MenuItemState.L2_MINUS;
                }
                else if (this.usePolarity == 2)
                {
                    return MenuItemState.L2_PLUS_MINUS;
                }
                else
                    return MenuItemState.L2_LEVEL + this.msLevel;

            }
            else if (menuLevel == 3)
            {
                // Level 3 labels repeat the polarity sign with a prefix; codes other than 0 to 2
                // give an empty label.
                switch (this.usePolarity)
                {
                    case 0:
                        return "Polarity +";
                    case 1:
                        return "Polarity -";
                    case 2:
                        return "Polarity +/-";
                    default:
                        return "";
                }
            }
            // Reached for menu levels other than 1 to 3, and for a level 1 entry with no polarity
            // and an unknown graph type.
            return "";

        }

        internal void Print()
        {
            // Same test as GetIsTic, repeated locally for the printed ISTIC value.
            bool b = false;
            if (typeOfBPCTICGraph == 1)
                b = true;
            Console.WriteLine("TEXT:"+GetText()+", ISTIC:"+b+", MSLEVEL:"+msLevel+", USEPOLARITY:"+usePolarity);
        }
    }
}
