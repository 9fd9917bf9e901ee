/*
 * Extends the shared configuration parser with the identification file's type tags, which set the
 * colors used to display identified peaks.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    using System.Drawing;
    using System.Xml;

    /// <summary>
    /// 設定ファイルにおける要素の解析シーケンスのうち、一致化設定ファイル
    /// に固有の解析手順を定義するクラスです。
    /// </summary>
    internal class IdentificationConfigXmlParser : ConfigXmlParser
    {
        /// <summary>
        /// 指定された XML の要素読み始めに対して、指定されたコンテキスト
        /// が持つ状態を変化させます。
        /// </summary>
        /// <param name="reader">XMLリーダ</param>
        /// <param name="context">要素解析の過程で使用される情報</param>
        internal override void StartElement(XmlTextReader reader, ConfigXmlReaderContext context)
        {
            // The color attribute is converted with ColorTranslator.FromHtml, which accepts forms
            // such as "#FF0000" or a named color. A type name other than the four listed is read
            // but has no effect, and every other tag goes to the base parser.
            if (reader.LocalName == "type") {
                string t = this.GetAttribute(reader, "name");
                Color c = ColorTranslator.FromHtml(this.GetAttribute(reader, "color"));
                if (t == "allLevel") {
                    context.Config.IdentifiedPeaks.AllLevelColor = c;
                } else if (t == "continuity") {
                    context.Config.IdentifiedPeaks.ContinuityColor = c;
                } else if (t == "discontinuity") {
                    context.Config.IdentifiedPeaks.DiscontinuityColor = c;
                } else if (t == "fix") {
                    context.Config.IdentifiedPeaks.FixColor = c;
                }
            } else {
                base.StartElement(reader, context);
            }
        }
    }
}
