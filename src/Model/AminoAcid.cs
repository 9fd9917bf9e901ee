/*
 * Links two peaks, given by their peak numbers, with an amino acid type; the base class holds the
 * peak numbers and this class adds the type.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AminoAcid : PeakDistance
    {
        private AminoAcidType type;

        internal AminoAcidType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        internal AminoAcid(int srcPeakNum, int dstPeakNum, AminoAcidType type) : base(srcPeakNum, dstPeakNum)
        {
            this.type = type;
        }

        /// <summary>
        /// True only when both peak numbers and the type all equal the given values.
        /// </summary>
        internal bool Equals(int srcPeakNum, int dstPeakNum, AminoAcidType type)
        {
            return (SrcPeakNum == srcPeakNum && DstPeakNum == dstPeakNum && this.type == type);
        }
    }
}
