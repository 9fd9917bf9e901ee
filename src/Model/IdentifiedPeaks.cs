/*
 * Holds the four display colors for identified peaks, one per category. The identification config
 * reader fills them from type tags, the writer emits them again, and Copy duplicates them.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    using System.Drawing;

    /// <summary>
    /// 等高線表示設定を管理するクラスです。
    /// </summary>
    internal class IdentifiedPeaks
    {
        /// <summary>
        /// 全てのレベルを表す等高線色を取得または設定します。
        /// </summary>
        internal Color AllLevelColor { get; set; }

        /// <summary>
        /// 連続を表す等高線色を取得または設定します。
        /// </summary>
        internal Color ContinuityColor { get; set; }

        /// <summary>
        /// 不連続を表す等高線色を取得または設定します。
        /// </summary>
        internal Color DiscontinuityColor { get; set; }

        /// <summary>
        /// 確定を表す等高線色を取得または設定します。
        /// </summary>
        internal Color FixColor { get; set; }

        /// <summary>
        /// 複製を作成します。
        /// </summary>
        /// <returns><see cref="IdentifiedPeaks"/> のインスタンス</returns>
        internal IdentifiedPeaks Copy()
        {
            // Color is a value type, so the copy shares nothing with the original, and changing a
            // color on the copy leaves this instance unchanged.
            return new IdentifiedPeaks() {
                AllLevelColor    = this.AllLevelColor,
                ContinuityColor  = this.ContinuityColor,
                DiscontinuityColor = this.DiscontinuityColor,
                FixColor = this.FixColor,
            };
        }
    }
}
