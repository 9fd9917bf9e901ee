/*
 * Holds the settings of one spectrum graph, its MS level and height. Both are plain integers that
 * default to 0; GraphViewInfo keeps a list of these.
 */
namespace Jp.Go.Renlemex.Glyfin.Model {
	/// <summary>
	/// Graph表示情報のモデルです。
	/// </summary>
	class MsGraph {
		/// <summary>
		/// MSレベル
		/// </summary>
		private int level;
		
		/// <summary>
		/// 高さ
		/// </summary>
		private int height;

		/// <summary>
		/// コンストラクタ（MsGraph）
		/// </summary>
		internal MsGraph() {
		}
		
		/// <summary>
		/// MSレベル
		/// </summary>
		internal int Level {
			get {return(level);}
			set {level = value;}
		}
		
		/// <summary>
		/// 高さ
		/// </summary>
		internal int Height {
			get {return(height);}
			set {height = value;}
		}
	}
}
