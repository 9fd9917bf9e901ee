/*
 * Adds an IdentifiedPeaks object to the configuration on Init, after the base reset, so type tags
 * read later have somewhere to store their colors.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// <see cref="IdentificationConfigXmlParser"/>の要素解析シーケンス
    /// 内で使用されるコンテキスト情報を保持するクラスです。
    /// </summary>
    internal class IdentificationConfigXmlReaderContext : ConfigXmlReaderContext
    {
        /// <summary>
        /// 保持しているの情報を初期化します。
        /// </summary>
        internal override void Init()
        {
            base.Init();
            this.Config.IdentifiedPeaks = new IdentifiedPeaks();
        }
    }
}
