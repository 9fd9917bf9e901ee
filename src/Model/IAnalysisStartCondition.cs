namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// 解析を開始してよいかどうかを判定するインタフェース
    /// </summary>
    interface IAnalysisStartCondition : IAnalysisProcedureElement
    {
        bool Meet(Peaks peaks);

        /// <summary>
        /// このインスタンスのコピーを生成する
        /// </summary>
        /// <returns>コピーしたインスタンス</returns>
        IAnalysisStartCondition Copy();
    }
}
