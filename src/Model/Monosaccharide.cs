/*
 * Holds one mass gap between two peaks that is read as a monosaccharide: a source and destination
 * peak number kept by the base class, the sugar type, and the estimated charge. All four values
 * are set by the constructor and can be changed later through the properties.
 */
namespace Jp.Go.Renlemex.Glyfin.Model {
    /// <summary>
    /// 単糖類ピーク間距離の実体
    /// </summary>
    internal class Monosaccharide : PeakDistance {
        private MonosaccharideType type;
        private float charge;
        /// <summary>
        /// 単糖類名
        /// </summary>
        internal MonosaccharideType Type { 
            get { return type;}
            set { type = value; }
        }
        /// <summary>
        /// 推定された価数
        /// </summary>
        internal float Charge { 
            get { return charge;}
            set { charge = value; }
        }
        internal Monosaccharide(int srcPeakNum, int dstPeakNum, MonosaccharideType type, float charge)
            : base(srcPeakNum, dstPeakNum) {
            this.type = type;
            this.charge = charge;
        }

        /// <summary>
        /// Matches only when all four values are equal. The charge is compared with exact float
        /// equality, so 2f and a computed 1.9999999f do not match.
        /// </summary>
        internal bool Equals(int srcPeakNum, int dstPeakNum, MonosaccharideType type, float charge) {
            return SrcPeakNum == srcPeakNum && DstPeakNum == dstPeakNum
                && this.type == type && this.charge == charge;
        }
    }
}
