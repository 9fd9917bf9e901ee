/*
 * Two enums of numeric codes, one naming the kinds of grid column and one naming the kinds of
 * numeric check; neither enum is marked as flags.
 */
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// 列のタイプ
    /// </summary>
    enum CDataGridViewColumnType
    {
        NORMAL = 0,
        NUMERIC = 1,
        POSITIVE_NUMERIC = 2,
        COLOR = 4,
        FILE_DIALOG = 5

    }

    /// <summary>
    /// 数値データを扱う際の判定に使う数値のタイプ
    /// </summary>
    enum NumericType
    {
         NUMERIC = 0,
         POSITIVE = 1,
         INTEGER = 2,
         POSITIVE_INT = 4
    }
}
