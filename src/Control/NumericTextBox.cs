/*
 * A Windows Forms text box that rejects any edit leaving its text as an invalid number, and can
 * require non-empty input when focus leaves it. Each key press saves the current text and caret
 * position. The text change that follows runs Check, which parses the trimmed text against the
 * chosen numeric type and the optional Min and Max bounds, and restores the saved state if it
 * fails. The static flags IsInCancel, IsError and IsTabClick are shared by every instance, so they
 * can be set from outside to steer the empty-input check, and IsError can be read afterwards.
 */
using System;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// This control is something like a regular text box, but only accepts numbers as values.
    /// </summary>
    class NumericTextBox : TextBox
    {
        private NumericType _type;
        private bool _minlimit;
        private bool _maxlimit;
        private int _min;
        private int _max;
        /// <summary>
        /// Text and caret position saved on the last key press, which an invalid edit is rolled
        /// back to.
        /// </summary>
        private String _oldvalue;
        private int _caretPos;

        // Manage canceling process
        public static bool IsInCancel = false;
        public static bool IsError = false;
        public static bool IsTabClick = false;

        // Error display from omission of input
        private bool isCheckEmpty;
        private string emptyCheckMessage;

        public NumericType Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public bool Maxlimit
        {
            set { _maxlimit = value; }
            get { return _maxlimit; }
        }

        public bool Minlimit
        {
            set { _minlimit = value; }
            get { return _minlimit; }
        }

        public int Min
        {
            set { _min = value; }
            get { return _min; }
        }

        public int Max
        {
            set { _max = value; }
            get { return _max; }
        }

        // Error display from omission of input
        public bool IsCheckEmpty
        {
            set { isCheckEmpty = value; }
            get { return isCheckEmpty; }
        }

        public string EmptyCheckMessage
        {
            set { emptyCheckMessage = value; }
            get { return emptyCheckMessage; }
        }



        public NumericTextBox()
        {
            _minlimit = false;
            _maxlimit = false;
            // Error display from omission of input
            isCheckEmpty = false;
            IsInCancel = false;
            IsError = false;
            IsTabClick = false;
        }

        /// <summary>
        /// Component initialization. Do not use!
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Determines if the value passed in by the user is valid.
        /// </summary>
        /// <returns></returns>
        private bool Check()
        {
            // Parsing always goes through double first, so the Min and Max bounds below apply to
            // every type. For example, with Type POSITIVE_INT, Minlimit and Maxlimit set, Min 1
            // and Max 100, "150" parses and is a positive integer but fails the Max test.
            int ivalue = 0;
            double value = 0;
            string text = "";

            if (this.Text != null)
                text = this.Text.Trim();
            if (!Double.TryParse(text, out value))
                return false;


            // "0" may still become "0.5", so only a negative value fails here.
            if (_type == NumericType.POSITIVE)
            {
                if (value < 0)
                    return false;
            }

            // Int32.TryParse rejects a decimal point, so "1.5" passes the double parse above but
            // fails here.
            if (_type == NumericType.INTEGER)
            {
                if (!Int32.TryParse(text, out ivalue))
                    return false;
            }

            if (_type == NumericType.POSITIVE_INT)
            {
                if (!Int32.TryParse(text, out ivalue))
                    return false;
                if (ivalue <= 0)
                    return false;
            }

            if (_minlimit)
            {
                if (value < _min)
                    return false;
            }

            if (_maxlimit)
            {
                if (value > _max)
                    return false;
            }

            return true;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            _caretPos = this.SelectionStart;
            _oldvalue = this.Text;
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Empty text skips the check so the user can clear the box before typing a new value.
            if (this.Text != string.Empty)
            {
                if (!Check())
                {
                    // Setting Text raises this handler again with the saved text, which is then
                    // checked in turn.
                    this.Text = _oldvalue;
                    this.SelectionStart = _caretPos;
                }
            }

            base.OnTextChanged(e);
        }


        protected override void OnLeave(EventArgs e)
        {
            string strText = this.Text;
            if (strText != null)
                strText = strText.Trim();

            IsError = false;

            // Error display from omission of input
            if (isCheckEmpty && !IsInCancel)
            {
                // IsInCancel skips this whole check. IsTabClick only suppresses the message; the
                // error is still flagged and focus is still pulled back.
                if (strText == null || strText == string.Empty)
                {
                    if (!IsTabClick) MessageBox.Show(emptyCheckMessage, "Error", MessageBoxButtons.OK);
                    IsError = true;
                    this.Focus();
                }
            }
            // Cleared on every leave, so a tab click silences the message for one leave only.
            IsTabClick = false;
            base.OnLeave(e);
        }

    }
}
