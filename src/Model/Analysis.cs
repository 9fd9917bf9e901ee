/*
 * Holds one chromatogram-splitting run: its MS data, split settings, display settings and a
 * per-scan result table. Analyze runs the configured setup and turns every MS level 1 scan into a
 * task that points back here. Results are stored through AddResult, keyed by scan number, and read
 * back with ValidateResult and GetResult. A dirty flag tracks unsaved changes until ClearDirty.
 */
using System;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model {
	
	/// <summary>
	/// クロマト分割条件のモデルです。
	/// </summary>
	class Analysis {

		// 名前
		private String name;
		// 分割rawデータ
		private MsData msData;
		
		// 分割条件設定
		private AnalysisConfig config;
		// 結果情報(scan番号とその情報)
		private Dictionary<int,Result> resultMap;
		
		// グラフ表示情報
		private GraphViewInfo graphViewInfo;
		
		// 未保存の変更があるか
		private bool dirty;
		
		// ブルカーのデータ
		private bool isBruker;

		// コンストラクタ（Analysis）
		internal Analysis(MsData msData) {
			resultMap = new Dictionary<int,Result>();
			this.msData = msData;
			this.graphViewInfo = new GraphViewInfo();
			// A new analysis counts as unsaved until ClearDirty is called.
			this.dirty = true;
			Bruker = false;
		}
		
		internal String Name {
			get { return name; }
			set {name = value;
				dirty = true;}
		}
		
		internal MsData MsData {
			get { return msData; }
		}
		
		internal AnalysisConfig Config {
			get { return config; }
			set {config = value;}
		}

		internal GraphViewInfo GraphViewInfo {
			get { return graphViewInfo; }
			set {graphViewInfo = value; }
		}
    	
		/// <summary>
		/// 分割conditionに乗っ取りMSを分割する
		/// </summary>
		/// <returns>分割タスクリスト</returns>
		internal List<AnalysisTask> Analyze() {
			// Config must be assigned before this call because Setup is called on it. The flag is
			// set before any task has run.
			dirty = true;
			
			// パラメータセットアップ
			config.Setup();
			
			// scanリスト
			List<AnalysisTask> analysisTaskList = new List<AnalysisTask>();
			// 分割タスクに追加
			foreach (Scan scan in msData.GetScansByMsLevel(1)) {
				// タスク追加
				AnalysisTask task = new AnalysisTask(this, scan);
				analysisTaskList.Add(task);
			}
			return analysisTaskList;
		}
		
		/// <summary>
		/// 結果を取得する。
		/// </summary>
		/// <param name='scanNum'>対象のScanNum</param>
		internal Result GetResult(int scanNum) {
			// Throws KeyNotFoundException for a scan with no result, so check ValidateResult
			// first.
			return resultMap[scanNum];
		}
		
		internal bool ValidateResult(int scanNum) {
			return resultMap.ContainsKey(scanNum);
		}
		
		/// <summary>
		/// 結果登録(すでにあるなら上書き)
		/// </summary>
		/// <param name="result">Result.</param>
		internal void AddResult(Result result) {
			// Remove then Add keeps only the last result per scan, since Add alone throws on a
			// duplicate key; the lock serialises concurrent adds.
			lock(this) {
				if (resultMap.ContainsKey(result.Scan.Num)) {
					resultMap.Remove(result.Scan.Num);
				}
				resultMap.Add(result.Scan.Num, result);
			}
		}
		
		internal void ClearDirty() {
			dirty = false;
		}
		
		public bool Dirty {
			get {return dirty;}
		}
		
		// ブルカーのデータ
		// ブルカーであるか
		internal bool Bruker { 
			get { return isBruker; } 
			set { isBruker = value; }
		}
	}
}
