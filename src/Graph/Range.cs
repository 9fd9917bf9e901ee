/*
 * A pair of float bounds, each freely settable after construction.
 */
namespace Jp.Go.Renlemex.Glyfin.Graph {
	
	/// <summary>
	/// ある範囲を示します。
	/// </summary>
	class Range {
		// 下限
		private float min;
		// 上限
		private float max;
		
		/// <summary>
		/// 下限。
		/// </summary>
		internal float Min { 
			get { return min; } 
			set { min = value; }
		}
		
		/// <summary>
		/// 上限
		/// </summary>
		internal float Max {
			get { return max; } 
			set { max = value; }
		}
		
		/// <summary>
		/// Range
		/// </summary>
		/// <param name='min'>下限。</param>
		/// <param name='max'>上限。</param>
		internal Range(float min, float max) {
			// Values are stored as given; nothing orders or checks them, so Min may exceed Max.
			this.min = min;
			this.max = max;
		}
	}
}
