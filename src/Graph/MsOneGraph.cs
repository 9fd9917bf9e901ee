/*
 * Holds the MS-level graph state for one MS level: an Ms model, its MsCoords and an MsPanelGroup.
 * The constructor creates the panel group with the level as its id and links it back to this
 * graph. Set then finds the selected scan, builds a new Ms and MsCoords from it, and hands both to
 * the panel group. GetMS returns null until Set has run.
 */
using System.Collections.Generic;

using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// MS部分のデータを保持クラス
    /// OneGraphクラスの子クラス
    /// </summary>
    class MsOneGraph : OneGraph
    {
        # region フィールド
        /// <summary>
        /// Replaced by a new Ms on every call to Set.
        /// </summary>
        private Ms ms;
        private MsPanelGroup msPanelGroup;
        private MsCoords msCoords;
        #endregion

        #region プロパティ 
        /// <summary>
        /// msを返す
        /// </summary>
        internal Ms GetMS()
        {
            return ms;
        }

        /// <summary>
        /// setter:msCoordsのsetter
        /// getter:msCoordsのgetter
        /// </summary>
        internal MsCoords MsCoords
        {
            get
            {
                return this.msCoords;
            }

            set
            {
                this.msCoords = value;
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="graphView">グラフビュークラス</param>
        /// <param name="msLevel">MS階層</param>
        /// <param name="userDefaultConfig">ユーザ初期設定</param>
        internal MsOneGraph(GraphView graphView, int msLevel,AnalysisConfig userDefaultConfig)
        {
            this.userDefaultConfig = userDefaultConfig;
            // GetPanelId returns msLevel unchanged, so both the panel group id and IdOneGraph
            // equal the MS level. For example, level 2 gives id 2.
            this.msPanelGroup = new MsPanelGroup(graphView, this.GetPanelId(msLevel));
            // Back-reference so the panel group can reach the graph that owns it.
            this.msPanelGroup.MsOneGraph = this;
            this.IdOneGraph = this.GetPanelId(msLevel);
        }

        /// <summary>
        /// Ms、MsCoordsを設定する
        /// </summary>
        /// <param name="data">グラフデータ設定クラス</param>
        /// <param name="analysis">オリジナル設定</param>
        /// <param name="msLevel">msレベル</param>
        /// <param name="indexOfMsLevel1">msLevel1のIndex</param>
        /// <param name="usePolarity">使用する極性(0:プラス 1:マイナス 2:決定不能)</param>
        /// <param name="monosaccharideTypes">使用する単糖リスト</param>
        /// <param name="graphViewSettings">画面描画設定</param>
        internal void Set(MsData data,
            Analysis analysis,
            int msLevel,
            int indexOfMsLevel1,
            int usePolarity,
            List< MonosaccharideType> monosaccharideTypes,
            GraphViewSettings graphViewSettings)
        {
            // Scanを取得する
            // 選択するRtが入った配列
            List<Scan> scans = DataSelector.GetScans(data, msLevel, indexOfMsLevel1);
            // Reset first so that when this level has no scans, selectedScan stays null. The
            // monosaccharide lists then stay null too, and Ms and MsCoords are built without a
            // scan.
            selectedScan = null;
            // The scans at msLevel are used only to check that any exist. The selection itself is
            // looked up in the MS1 scans for the same indexOfMsLevel1, passing msLevel to
            // GetCurrentScan.
            if (scans != null && scans.Count > 0)
            {
                // MS1からScansを取得する
                scans = DataSelector.GetScans(data, 1, indexOfMsLevel1);
                // 現在のMSLevelの選択しているスキャンを取得する
                selectedScan = GraphView.GetCurrentScan(scans, msLevel);
            }
            // SugarChainを取得する
            List<Monosaccharide> monosaccharides = null;
            List<int> monosaccharideLevels = null;
            if (selectedScan != null)
            {
                // The sugar chains for the selected scan number are fetched twice, once for each
                // conversion. Both lists therefore come from the same chains.
                monosaccharides = DataSelector.GetSugarChains2Monosaccharides(
                    DataSelector.GetSugarChains(analysis, selectedScan.Num));

                monosaccharideLevels = DataSelector.GetSugarChains2MonosaccharideLevels(
                    DataSelector.GetSugarChains(analysis, selectedScan.Num));
            }

            // Msを生成
            this.ms = new Ms(
                data,
                this.selectedScan,
                usePolarity,
                indexOfMsLevel1);
            // The Bruker value is copied from analysis after construction, so analysis must be
            // non-null even when no scan was selected.
            this.ms.Bruker = analysis.Bruker;

			this.msCoords = new MsCoords(this.ms, 
                monosaccharides,
                monosaccharideLevels, 
                graphViewSettings,
                this.userDefaultConfig);
            // Runs after both objects are built, so the panel group receives the Ms and MsCoords
            // from the same Set call.
            this.msPanelGroup.SetSpecific(this.ms, this.msCoords);
        }

        /// <summary>
        /// MsPanelGroupを返却
        /// </summary>
        internal MsPanelGroup GetMSPanelGroup()
        {
            return msPanelGroup;
        }

        /// <summary>
        /// IDを返す
        /// </summary>
        /// <param name="msLevel">MSレベル</param>
        /// <returns>IDを返す</returns>
        internal int GetPanelId(int msLevel)
        {
            return msLevel;
        }

        #endregion
    }
}
