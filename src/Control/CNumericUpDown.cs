/*
 * A NumericUpDown that swallows typed minus signs and, whenever the text changes while Value is
 * negative, puts back the value held before the last key press.
 */
using System;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// 負の値に応答しないようにした
    /// </summary>
    class CNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// 直前の入力値
        /// </summary>
        private decimal _oldvalue;

        /// <summary>
        /// マウススクロールによる変化量
        /// </summary>
        private int _mousePos;


        /// <summary>
        /// 値を評価
        /// </summary>
        /// <returns>Valueの入力値がマイナスのとき false, それ以外はtrue</returns>
        private bool Check()
        {
            if (Value < 0) return false;
            return true;
        }


        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (e.KeyChar == '-') e.Handled = true;
            // Recorded before the base handler runs, so OnTextChanged has the value from before
            // this keystroke to fall back to.
            _oldvalue = Value;
            base.OnKeyPress(e);
        }


        protected override void OnTextChanged(EventArgs e)
        {
            if (Value.ToString() != string.Empty && !Check())
            {
                Value = _oldvalue;
            }

            base.OnTextChanged(e);
        }
    }
}
