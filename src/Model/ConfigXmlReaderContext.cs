/*
 * Holds the state that a configuration parser shares across element events: the configuration
 * being built, the procedure element whose tag is open and the monosaccharide charge whose tag is
 * open. Init must run before parsing, since it creates the configuration and its procedure and
 * clears both open-element slots.
 */
namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// 設定読み込みに必要な情報を保持するクラスの基底クラスです。
    /// コンテキストの情報としては、次のものを保持します。
    /// <list type="bullet">
    /// <item>読み込んでいる設定情報</item>
    /// <item>現在読み込みに使用している回析手順の要素</item>
    /// <item>現在読み込みに使用している単糖荷電数</item>
    /// <description>現在読み込んでいる単糖電荷数がある場合のみ
    /// 単糖荷電数のインスタンス</description>
    /// </list>
    /// </summary>
    internal abstract class ConfigXmlReaderContext
    {
        /// <summary>
        /// 読み込んでいる設定情報を取得します。
        /// </summary>
        internal AnalysisConfig Config
        {
            // Returns null until Init has run, because the field is only assigned there.
            get { return this.config; }
        }

        /// <summary>
        /// 現在読み込みに使用している回析手順の要素を取得または設定します。
        /// </summary>
        internal IAnalysisProcedureElement CurrProcedureElement
        {
            get { return this.currProcedureElement; }
            set { this.currProcedureElement = value; }
        }

        /// <summary>
        /// 現在読み込みに使用している単糖荷電数を取得または設定します。
        /// 現在読み込んでいる単糖電荷数がある場合のみ
        /// 単糖荷電数のインスタンスが返ります。
        /// </summary>
        internal MonosaccharideCharge MonosaccharideCharge
        {
            get { return this.monosaccharideCharge; }
            set { this.monosaccharideCharge = value; }
        }

        /// <summary>
        /// 保持している情報を初期化します。
        /// </summary>
        internal virtual void Init()
        {
            // Calling Init again discards the configuration built so far and starts a new, empty
            // one, so one context can be reused for a fresh read.
            this.config = new AnalysisConfig();
            this.config.Procedure = new AnalysisProcedure();
            this.currProcedureElement = null;
            this.monosaccharideCharge = null;
        }

        /// <summary>
        /// 設定読み込みの際に使用する設定情報を保持します。
        /// </summary>
        private AnalysisConfig config;

        /// <summary>
        /// 設定読み込みの際に使用している回析手順の要素を保持します。
        /// </summary>
        private IAnalysisProcedureElement currProcedureElement;

        /// <summary>
        /// 設定読み込みの際に使用している単糖荷電数を保持します。
        /// </summary>
        private MonosaccharideCharge monosaccharideCharge;
    }
}
