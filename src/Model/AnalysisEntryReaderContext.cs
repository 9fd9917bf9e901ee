/*
 * Holds the state an AnalysisEntryParser carries between element events. This includes the entry
 * being built, the most recently opened analysis, result, sugar chain and fix, and flags showing
 * which block the reader is inside.
 */
namespace Jp.Go.Renlemex.Glyfin.Model {
	internal class AnalysisEntryReaderContext {

		#region フィールド

		private AnalysisEntry entry;
		private Analysis currAnalysis;
		private Result currResult;
		private SugarChain currSugarChain;
		private bool inMzXml;
		private bool inConfig;
		private bool inManualAddition;
		private bool inFix;
		private Fix currFix;
		/// <summary>
		/// Init does not clear this field; the reader sets it after calling Init.
		/// </summary>
		private AnalysisConfig userDefaultConfig;
        #endregion

		#region プロパティ

		/// <summary>
		/// Only a getter is provided; the entry is created by Init and stays null until Init runs.
		/// </summary>
		internal AnalysisEntry Entry {
			get { return this.entry; }
		}

		internal Analysis CurrAnalysis {
			get { return this.currAnalysis; }
			set { this.currAnalysis = value; }
		}

		internal Result CurrResult {
			get { return this.currResult; }
			set { this.currResult = value; }
		}

		internal SugarChain CurrSugarChain {
			get { return this.currSugarChain; }
			set { this.currSugarChain = value; }
		}

		internal Fix CurrFix {
			get { return this.currFix; }
			set { this.currFix = value; }
		}

		internal bool InMzXml {
			get { return this.inMzXml; }
			set { this.inMzXml = value; }
		}

		internal bool InConfig {
			get { return this.inConfig; }
			set { this.inConfig = value; }
		}

		internal bool InManualAddition {
			get { return this.inManualAddition; }
			set { this.inManualAddition = value; }
		}

		internal bool InFix {
			get { return this.inFix; }
			set { this.inFix = value; }
		}

		internal AnalysisConfig UserDefaultConfig {
			get { return this.userDefaultConfig; }
			set { this.userDefaultConfig = value; }
		}
        #endregion

		#region internalメソッド

		/// <summary>
		/// Starts a new empty AnalysisEntry and clears every current object and flag. Call it
		/// before parsing begins.
		/// </summary>
		internal void Init() {
			this.entry = new AnalysisEntry();
			this.currAnalysis = null;
			this.currResult = null;
			this.currSugarChain = null;
			this.currFix = null;
			this.inMzXml = false;
			this.inConfig = false;
			this.inManualAddition = false;
			this.inFix = false;
		}
		#endregion
	}

}
