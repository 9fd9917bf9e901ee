namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// アクションのタイプの定義
    /// </summary>
    enum ActionType
    {
        /// <summary>
        /// 全て更新
        /// </summary>
        ALL,
        
        /// <summary>
        /// グリッドのみ更新
        /// </summary>
        ONLYGRID,

        /// <summary>
        /// タイムのみ更新
        /// </summary>
        ONLYTIME
    }
}
