/*
 * Holds the state of one analysis: the result file path, the raw data files, a list of analysis
 * trees, and the graph view and panel status. The result file name can be derived from the raw
 * data file by swapping its extension for gly. BpcTicMenuStatus is a separate holder of three
 * integer-coded graph settings.
 */
using System.IO;
using System.Collections.Generic;
using Jp.Go.Renlemex.Glyfin.Graph;
using Jp.Go.Renlemex.Glyfin.Control;

namespace Jp.Go.Renlemex.Glyfin.Model
{
	/// <summary>
	/// 解析一件分の情報をもつクラスです。
	/// </summary>
	internal class AnalysisResult
	{
		internal const string GLYFIN_EXTENSION = "gly";

		private string resultFile;
		private RawData rawData;
		private List<AnalysisTree> analysises;
		private GraphView graphView;
		private AnalysisEntry analysisEntry;
		private ViewData viewData;

		private GraphViewStatus graphViewStatus;
		internal GraphViewStatus GraphViewStatus
		{
			get { return this.graphViewStatus; }
			set { this.graphViewStatus = value; }
		}

		private SelectMSPanelGroupStatus selectMSPanelGroupStatus;
		internal SelectMSPanelGroupStatus SelectMSPanelGroupStatus
		{
			get { return this.selectMSPanelGroupStatus; }
			set { this.selectMSPanelGroupStatus = value; }
		}

		internal AnalysisResult()
		{
			this.analysises = new List<AnalysisTree>();
		}

		internal AnalysisEntry AnalysisEntry
		{
			get { return this.analysisEntry; }
			set { this.analysisEntry = value;}
		}
		internal string ResultFile
		{
			get { return this.resultFile; }
			set { this.resultFile = value; }
		}

		internal RawData RawData
		{
			get { return this.rawData; }
			set { this.rawData = value; }
		}
		internal List<AnalysisTree> Analysises
		{
			// There is no setter, so the list created in the constructor is the only one and is
			// changed in place.
			get { return this.analysises; }
		}
		internal GraphView GraphView
		{
			get { return this.graphView; }
			set { this.graphView = value; }
		}


		/// <summary>
		/// AnalysisResult#RawDataFileの参照
		/// </summary>
		internal void createDefaultResultFileName()
		{
			// rawData must be set. For example, run1.raw becomes run1.gly in the same folder, and
			// a null RawDataFile gives a null result file.
			this.resultFile =
				 Path.ChangeExtension(rawData.RawDataFile, AnalysisResult.GLYFIN_EXTENSION);
		}
	}

	/// <summary>
	/// もとになるファイル自体を保持するクラスです。.raw等をもっています。
	/// </summary>
	internal class RawData : AnalysisTree
	{
		private string rawDataFile;
		private string mzXMLFile;

		internal string RawDataFile
		{
			get { return this.rawDataFile; }
			set { this.rawDataFile = value; }
		}
		internal string MzXMLFile
		{
			get { return this.mzXMLFile; }
			set { this.mzXMLFile = value; }
		}
	}

	/// <summary>
	/// BPCTICグラフの表示状態を保持するクラスです。
	/// </summary>
	internal class BpcTicMenuStatus
	{
		private int typeOfBpcTicGraph;
		private int polarity;
		private int specifiedMsLevel;

		/// <summary>
		/// Values are stored as given, with no range checks.
		/// </summary>
		public int TypeOfBPCTICGraph
		{
			get { return this.typeOfBpcTicGraph; }
			set { this.typeOfBpcTicGraph = value; }
		}
		public int Polarity
		{
			get { return this.polarity; }
			set { this.polarity = value; }
		}

		public int SpecifiedMsLevel
		{
			get { return this.specifiedMsLevel; }
			set { this.specifiedMsLevel = value; }
		}
	}
}
