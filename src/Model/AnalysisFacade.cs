/*
 * Keeps the open analysis entries together with one shared AnalysisConfigHolder, and defines
 * AnalysisConfig, the per-analysis settings. Loading a gly file or an MS data file creates an
 * entry, appends it to the list and hands it the shared holder, so every entry added here sees the
 * same configuration. The config directory, default-config and restore calls are passed straight
 * to that holder. AnalysisConfig bundles the monosaccharide and amino acid type lists, the
 * procedure, a result count and identified-peak colors, and can copy itself.
 */
using System.IO;
using System.Drawing;
using System.Collections.Generic;

namespace Jp.Go.Renlemex.Glyfin.Model
{
	/// <summary>
	/// glyファイル(既存の解析結果ファイル)の管理をするクラスです。既存の解析結果ファイルの一覧、glyファイルからの解析結果ファイルの読み込みを行います。
	/// </summary>
	internal class AnalysisFacade
	{
		private AnalysisConfigHolder configHolder;
		private List<AnalysisEntry> entries;

		internal AnalysisConfigHolder ConfigHolder
		{
			get { return this.configHolder; }
		}
		internal List<AnalysisEntry> Entries
		{
			get { return entries; }
		}

		/// <summary>
		/// Setting this changes the directory of the holder that every loaded entry shares.
		/// </summary>
		internal DirectoryInfo ConfigDir
		{
			get { return this.configHolder.ConfigDir; }

			/// <remarks>
			/// Facade#ConfigDir to ConfigHolder#ConfigDir. 
			/// </remarks>
			set { this.configHolder.ConfigDir = value; }
		}
		internal DirectoryInfo UserConfigDir
		{
			get { return this.configHolder.UserConfigDir; }

			/// <remarks>
			/// Facade#UserConfigDir to ConfigHolder#UserConfigDir. 
			/// </remarks>
			set { this.configHolder.UserConfigDir = value; }
		}
		internal AnalysisConfig SystemDefaultConfig
		{
			get { return this.configHolder.SystemDefaultConfig; }
		}
		internal AnalysisConfig UserDefaultConfig 
		{
			get { return this.configHolder.UserDefaultConfig; }
		}

		internal AnalysisFacade()
		{
			this.configHolder = new AnalysisConfigHolder();
			this.entries = new List<AnalysisEntry>();
		}

		internal void LoadConfig()
		{
			this.configHolder.LoadConfig();
		}
		internal AnalysisEntry LoadEntry(FileInfo glyFile)
		{
			AnalysisEntryReader reader = new AnalysisEntryReader();
			// The reader is given this facade before Read is called.
			reader.Facade = this;
			AnalysisEntry entry = reader.Read(glyFile);
			this.AddEntry(entry);
			return entry;
		}
		/// <summary>
		/// Reads the given file with MzXmlReader into a new entry that has only MsData set.
		/// </summary>
		internal AnalysisEntry LoadMsData(FileInfo dataFile)
		{
			MzXmlReader mzXmlReader = new MzXmlReader();
			MsData rawData = mzXmlReader.Read(dataFile);
			AnalysisEntry entry = new AnalysisEntry();
			entry.MsData = rawData;

			this.AddEntry(entry);
			return entry;
		}
		internal void RemoveEntry(AnalysisEntry entry)
		{
			// List.Remove drops only the first matching entry and does nothing if the entry is
			// absent; the removed entry keeps its ConfigHolder reference.
			this.entries.Remove( entry );
		}

		internal void UpdateUserDefaultConfig(AnalysisConfig config)
		{
			this.configHolder.UpdateUserDefaultConfig(config);
		}
		internal void UpdateUserDefaultConfig(Analysis analysis)
		{
			// Passes a copy of the analysis config rather than the instance itself.
			this.configHolder.UpdateUserDefaultConfig( analysis.Config.Copy() );
		}
		internal void RestoreUserDefaultConfig()
		{
			this.configHolder.RestoreUserDefaultConfig();
		}
		internal void RestoreIdentificationConfig()
		{
			this.configHolder.RestoreIdentificationConfig();
		}
		internal void RestoreMonosaccharideConfig()
		{
			this.configHolder.RestoreMonosaccharideConfig();
		}
		internal void RestoreAminoAcidConfig()
		{
			this.configHolder.RestoreAminoAcidConfig();
		}

		private void AddEntry( AnalysisEntry entry )
		{
			this.entries.Add( entry );
			entry.ConfigHolder = configHolder;
		}
	}

	/// <summary>
	/// 解析の設定情報を持つクラスです。
	/// </summary>
	internal class AnalysisConfig
	{
		private MonosaccharideTypeList monosaccharideTypeList;
		private AminoAcidTypeList aminoAcidTypeList;
		private AnalysisProcedure procedure;
		private int resultTop;
		private IdentifiedPeaks identifiedPeaks;

		internal MonosaccharideTypeList MonosaccharideTypeList
		{
			get { return this.monosaccharideTypeList; }
			set { this.monosaccharideTypeList = value; }
		}
		internal AminoAcidTypeList AminoAcidTypeList
		{
			get {return this.aminoAcidTypeList; }
			set{ this.aminoAcidTypeList = value; }
		}
		internal AnalysisProcedure Procedure
		{
			get { return this.procedure; }
			set { this.procedure = value; }
		}
		internal int ResultTop
		{
			get { return this.resultTop; }
			set { this.resultTop = value; }
		}
		internal IdentifiedPeaks IdentifiedPeaks
		{
			get { return this.identifiedPeaks; }
			set { this.identifiedPeaks = value; }
		}
		internal Color GetColor(Monosaccharide monosaccharide)
		{
			// Needs MonosaccharideTypeList to be set; a null list throws NullReferenceException.
			return this.monosaccharideTypeList.GetColor(monosaccharide);
		}
		internal Color GetColor(AminoAcid aminoAcid)
		{
			return this.aminoAcidTypeList.GetColor(aminoAcid);
		}

		/// <summary>設定のコピーを作成します。</summary>
		internal AnalysisConfig Copy()
		{
			AnalysisConfig copy = new AnalysisConfig();

			// Members that are null stay null in the copy. Each present member is copied through
			// its own Copy method, and ResultTop is copied as a plain value.
			if (this.monosaccharideTypeList != null)
			{
				copy.MonosaccharideTypeList = this.monosaccharideTypeList.Copy(); 
			}
			if (this.aminoAcidTypeList != null)
			{
				copy.AminoAcidTypeList = this.aminoAcidTypeList.Copy();
			}
			if (this.procedure != null)
			{
				copy.Procedure = this.procedure.Copy();
			}

			copy.ResultTop = this.resultTop;

			if (this.identifiedPeaks != null)
			{
				copy.IdentifiedPeaks = this.identifiedPeaks.Copy();
			}
			return copy;
		}

		/// <summary>
		/// SugarChainFinder.MonosaccharideTypeListにこの解析の単糖タイプリストを設定します。
		/// </summary>
		internal void Setup()
		{
			// Needs procedure to be set. The finder receives this same list instance, not a copy.
			this.procedure.SugarChainFinder.MonosaccharideTypeList = monosaccharideTypeList;
		}
	}
}
