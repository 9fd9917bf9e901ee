/*
 * Holds the display settings of the BPC/TIC chromatogram view: graph type, height, polarity, a
 * reference MS1 index and a chosen MS level. All are plain integers that default to 0 and are set
 * freely.
 */
namespace Jp.Go.Renlemex.Glyfin.Model {
	/// <summary>
	/// BPCGraph表示情報のモデルです。
	/// </summary>
	class BPCTICGraph {
		
		// グラフ種類
		private int type;
		// 高さ
		private int height;
		// +-set
		private int polarity;

		// 基準とするms1のindex
		private int indexOfMsLevel1;
		
		// 選択対象ms level
		private int specifiedMsLevel;

		/// <summary>
		/// コンストラクタ（BPCTICGraph）
		/// </summary>
		internal BPCTICGraph() {}

		// グラフ種類
		internal int Type {
			// No check here limits the range of Type.
			get {return type;}
			set { type = value;}
		}
		
		// 高さ
		internal int Height {
			get {return height;}
			set {height = value;}
		}
		
		// 上下+-
		internal int Polarity {
			get {return polarity;}
			set {polarity = value;}
		}

		// 基準とするms1のindex
		internal int IndexOfMsLevel1 {
			get {return indexOfMsLevel1;}
			set {indexOfMsLevel1 = value;}
		}
		// 基準とするms level
		internal int SpecifiedMsLevel {
			get {return specifiedMsLevel;}
			set {specifiedMsLevel = value;}
		}
	}
}
