/*
 * Gathers everything a graph view shows: its overall size, the chromatogram settings, one MsGraph
 * per spectrum panel, the peak-selection query, its search results and the index of the chosen
 * peak. Analysis creates one for each run.
 */
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Model;
using Jp.Go.Renlemex.Glyfin.Graph;

namespace Jp.Go.Renlemex.Glyfin.Model {

	// グラフ表示情報のモデルです。
	class GraphViewInfo {
	
		// 高さ
		private int height;
		// 幅
		private int width;
		
		// bpc tic情報
		private BPCTICGraph bpcticGraph;
		
		// ms情報
		private List<MsGraph> msGraphs;

		// MSのグラフクエリ
		private SelectMSQuery selectMSQuery;
		
		// 選択ms結果
		private List<PeakSearchResult> peakSearchResults;

		// 選択したSelectMSピークインデックス
		private int selectedSelectMSPeakIndex;
		
		// コンストラクタ（GraphViewInfo）
		internal GraphViewInfo() {
			// Only the MsGraph list is created here; BpcticGraph, SelectMSQuery and
			// PeakSearchResults stay null until assigned.
			msGraphs = new List<MsGraph>();
		}
		/// <summary>
		/// 高さ。
		/// </summary>
		internal int Height {
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// 幅。
		/// </summary>
		internal int Width {
			get { return width; }
			set { width = value; }
		}
		
		// bpc tic情報
		internal BPCTICGraph BpcticGraph {
			get { return bpcticGraph; }
			set { bpcticGraph = value; }
		}
		
		// ms情報
		internal List<MsGraph> MsGraphs {
			get { return msGraphs; }
			// The setter replaces the list itself, so later AddMsGraph calls append to the new
			// list; assigning null makes AddMsGraph throw.
			set { msGraphs = value;}
		}

		internal void AddMsGraph(MsGraph msGraph) {
			msGraphs.Add(msGraph);
		}
		
		// MSのグラフクエリ
		internal  SelectMSQuery SelectMSQuery {
			get {return selectMSQuery;}
			set { selectMSQuery = value; }
		}
		

		// 選択ms結果
		internal List<PeakSearchResult> PeakSearchResults {
			get {return peakSearchResults;}
			set {peakSearchResults = value;}
		}
		

		// 選択したSelectMSピークインデックス
		internal int SelectedSelectMSPeakIndex {
			get {return selectedSelectMSPeakIndex;}
			set {selectedSelectMSPeakIndex = value;}
		}

		
	}
}
