/*
 * A DataGridView that gives each column a type code from a comma-separated Format string and
 * enforces it while typing and on click. Before each keystroke, EditingControl_KeyPress saves the
 * editor's text and caret. EditingControl_TextChanged then runs Check on the new text and puts the
 * saved state back if Check fails. Clicking a color or file column opens a picker that writes into
 * the current cell. CheckEmptyCell checks required columns only when a caller asks, pairing
 * CheckedColumns with ErrorMessages by position.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    class CDataGridView : DataGridView
    {
        private string _format; // カラムフォーマット ( 0:String, 1:Integer, 2:Float, 4:Color, 5:File )
        private int[] _columnTypeArray; // カラムタイプ _format文字列を分解したもの

        /// <summary>
        /// _oldvalue and _caretPos hold the editor's text and caret from just before the latest
        /// non-Escape key press. This is the state EditingControl_TextChanged restores when Check
        /// rejects a change.
        /// </summary>
        private string _oldvalue;
        private int _caretPos;
        private string _checkedColumns; // 入力チェックをするカラム インデックス
        private int[] _arrayCheckedColumn; // _checkedColumnsをsplitした配列

        private string _errorMessages;
        private string[] _arrayErrorMessage;

        /// <summary>
        /// Setting a value such as "0, 2" parses it into _arrayCheckedColumn as {0, 2}. Each entry
        /// is trimmed and must be an integer, or int.Parse throws. A null value is stored, but the
        /// previously parsed array is left unchanged.
        /// </summary>
        public string CheckedColumns
        {
            set
            {
                _checkedColumns = value;

                if (_checkedColumns is null) return;
                string[] ss = _checkedColumns.Split(',');
                int sn = ss.Length;
                _arrayCheckedColumn = new int[sn];
                for (int i = 0; i < sn; i++)
                {
                    _arrayCheckedColumn[i] = int.Parse(ss[i].Trim());
                }
            }
            get { return _checkedColumns; }
        }

        /// <summary>
        /// Entries are split on '|' and trimmed. Entry i is the message shown when the i-th column
        /// listed in CheckedColumns has an empty cell, so both lists must be in the same order.
        /// </summary>
        public string ErrorMessages
        {
            set
            {
                _errorMessages = value;

                if (_errorMessages is null) return;
                string[] ss = _errorMessages.Split('|');
                int sn = ss.Length;
                _arrayErrorMessage = new string[sn];
                for (int i = 0; i < sn; i++)
                {
                    _arrayErrorMessage[i] = ss[i].Trim();
                }
            }
            get { return _errorMessages; }
        }

        /// <summary>
        /// Entry i is the type code for grid column i. For example, "0,1,4" gives column 0 code 0,
        /// column 1 code 1 and column 2 code 4, and each code is compared against
        /// CDataGridViewColumnType values. A null value keeps the previous array.
        /// </summary>
        public string Format
        {
            set
            {
                _format = value;

                if (_format is null) return;
                string[] ss = _format.Split(',');
                int sn = ss.Length;
                _columnTypeArray = new int[sn];
                for (int i = 0; i < sn; i++)
                {
                    _columnTypeArray[i] = int.Parse(ss[i].Trim());
                }
            }
            get { return _format; }
        }

        protected override void OnEditingControlShowing(System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            // 編集コントロールは再利用されるので, 前回のハンドラを外してから付ける
            this.EditingControl.KeyPress -= new System.Windows.Forms.KeyPressEventHandler(EditingControl_KeyPress);
            this.EditingControl.TextChanged -= new EventHandler(EditingControl_TextChanged);
            // The removals above match by delegate equality. A new delegate for the same method
            // and instance therefore detaches the earlier one, and each handler ends up attached
            // once however often an editor is shown.
            this.EditingControl.KeyPress += new System.Windows.Forms.KeyPressEventHandler(EditingControl_KeyPress);
            this.EditingControl.TextChanged += new EventHandler(EditingControl_TextChanged);
            base.OnEditingControlShowing(e);
        }

        protected void EditingControl_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (sender is TextBox)
            {
                // KeyPress is raised before the key changes the text, so this captures the value
                // to roll back to. Escape is excluded so that the snapshot taken before cancelling
                // an edit is kept.
                if (e.KeyChar != (char)Keys.Escape)
                {
                    _caretPos = ((TextBox)EditingControl).SelectionStart;
                    _oldvalue = ((TextBox)EditingControl).Text;
                }
            }
        }

        protected void EditingControl_TextChanged(object sender, EventArgs e)
        {
            // An empty editor is never checked, so the user can clear a cell completely. Otherwise
            // a rejected edit is undone: typing "a" after "12" in an integer column restores "12"
            // and the caret position. Setting Text back raises TextChanged again, this time with
            // the earlier value.
            if (EditingControl.Text != string.Empty)
            {
                if (!Check())
                {
                    EditingControl.Text = _oldvalue;
                    ((TextBox)EditingControl).SelectionStart = _caretPos;
                }
            }
        }

        protected override void OnCellClick(System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            // Clicks on the row header column (index -1) or on columns past the end of the Format
            // list return here without opening any dialog.
            if (e.ColumnIndex < 0 || e.ColumnIndex >= _columnTypeArray.Length) return;

            if (_columnTypeArray[e.ColumnIndex] == (int)CDataGridViewColumnType.COLOR)
            {
                ColorDialog diag = new ColorDialog();
                // The dialog opens on the cell's current back color. The chosen color is also set
                // as the selection color, so it stays visible while the cell is selected.
                // Cancelling leaves the cell unchanged.
                diag.Color = this.CurrentCell.Style.BackColor;
                if (diag.ShowDialog() == DialogResult.OK)
                {
                    this.CurrentCell.Style.BackColor = diag.Color;
                    this.CurrentCell.Style.SelectionBackColor = diag.Color;
                }
                diag.Dispose();
            }
            //=================================================== ver.1.1.0
            if (_columnTypeArray[e.ColumnIndex] == (int)CDataGridViewColumnType.FILE_DIALOG)
            {
                OpenFileDialog fd = new OpenFileDialog();
                fd.Filter = "Execute files(*.exe)|*.exe|All files(*.*)|*.*";
                fd.DefaultExt = "exe";
                fd.CheckPathExists = true;
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    string str = fd.FileName;
                    // Only a path that exists when the dialog closes is written into the cell.
                    // Cancelling leaves the value as it was.
                    if (File.Exists(str))
                    {
                        this.CurrentCell.Value = str;
                    }
                }
                fd.Dispose();
            }
            //=================================================== ver.1.1.0
            base.OnCellClick(e);
        }

        private bool Check()
        {
            double dvalue = 0.0f;
            string sValue = "";

            // With no editor open, the edit is accepted. The text is trimmed, so "  12 " passes in
            // an integer column.
            if (this.EditingControl == null) return true;
            if (this.EditingControl.Text != null) sValue = this.EditingControl.Text.Trim();

            int n = CurrentCell.ColumnIndex;


            // The column comes from CurrentCell, which is the cell being edited. Only the NUMERIC
            // and POSITIVE_NUMERIC cases can reject; the other codes, including unknown ones,
            // accept.
            switch (_columnTypeArray[n])
            {
                case (int)CDataGridViewColumnType.NORMAL: // string
                    break;
                case (int)CDataGridViewColumnType.NUMERIC: // int
                    if (!int.TryParse(sValue, out int ivalue)) return false;
                    break;
                case (int)CDataGridViewColumnType.POSITIVE_NUMERIC: // float
                    // double.TryParse uses the current culture, so "1.5" passes where '.' is the
                    // decimal separator. "-0.5" parses but is then rejected by the sign test.
                    if (!double.TryParse(sValue, out dvalue)) return false;
                    if (dvalue < 0) return false; // "0" は "0.5" などの入力途中
                    break;
                case (int)CDataGridViewColumnType.COLOR: // color
                    break;
                case (int)CDataGridViewColumnType.FILE_DIALOG: // file
                    break;
                default:
                    break;
            }
            return true;
        }

        public bool CheckEmptyCell()
        {
            bool flag = false;
            int rindex1 = -1;
            int cindex1 = -1;
            int x = -1;

            // Columns are scanned in CheckedColumns order, and rows top to bottom within each
            // column, skipping the new-row placeholder. The first null or whitespace-only cell
            // found stops both loops.
            for (int i = 0; i < _arrayCheckedColumn.Length; i++)
            {
                int ci = _arrayCheckedColumn[i];

                for (int j = 0; j < Rows.Count; j++)
                {
                    if (Rows[j].IsNewRow)
                    {
                        continue;
                    }

                    if (Rows[j].Cells[ci].Value == null)
                    {
                        flag = true;
                        rindex1 = j;
                        cindex1 = ci;
                        x = i;
                        break;
                    }
                    else if (Rows[j].Cells[ci].Value.ToString().Trim() == string.Empty)
                    {
                        flag = true;
                        rindex1 = j;
                        cindex1 = ci;
                        x = i;
                        break;
                    }
                }
                if (flag)
                {
                    break;
                }
            }
            // Example: CheckedColumns is "0,2", ErrorMessages is "Name required|Path required" and
            // row 3, column 2 is blank. The method shows "Path required", moves the current cell
            // there and returns false. With no blank cell it shows nothing and returns true.
            if (flag)
            {
                MessageBox.Show(_arrayErrorMessage[x], "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                CurrentCell = Rows[rindex1].Cells[cindex1];
                return false;
            }
            return true;
        }



    }
}
