namespace Jp.Go.Renlemex.Glyfin.Model
{
    /// <summary>
    /// リストビュー用の属性情報を取得または設定する
    /// </summary>
    enum IdentifiedType {

    /// <summary>
    /// 帰属されていない
    /// </summary>
    None,
    /// <summary>
    /// 帰属されている
    /// </summary>

    AllLevel,
    /// <summary>
    /// 帰属されている(糖鎖として識別されたもの)
    /// </summary>

    Continuity,
    /// <summary>
    /// 帰属されている(合致はしたが糖鎖が見つかっていないもの、距離が短かすぎるもの)
    /// </summary>

    Discontinuity,
    /// <summary>
    /// フィックスされている
    /// </summary>

    Fix
    }
}
