/*
 * Dialog that edits how many top-ranked identified chains a spectrum shows, stored in
 * Result.ResultTop. The same instance is shown repeatedly: the caller sets Result and graphView,
 * OnVisibleChanged loads the current value each time the dialog appears, and the OK handler writes
 * the value back and then asks graphView to redraw at its current MS level. Cancel only closes the
 * dialog through its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    /// <summary>
    /// MSグラフに描画する同定糖鎖の数(上位何位まで)を設定するダイアログ
    /// </summary>
    class NumOfIdentifiedChainForm : Form
    {
        /// <summary>再描画するグラフビュー</summary>
        internal GraphView graphView;
        /// <summary>設定対象のスキャンの結果</summary>
        internal Result Result { get; set; }

        private Label label;
        private NumericUpDown numResultTop;
        private Button btnOK;
        private Button btnCancel;

        public NumOfIdentifiedChainForm()
        {
            label = new Label();
            label.AutoSize = true;
            label.Location = new Point(12, 18);
            label.Text = "result top";

            numResultTop = new NumericUpDown();
            numResultTop.Location = new Point(110, 15);
            numResultTop.Size = new Size(70, 20);
            // The range is 0 to 9999; every value assigned to Value below is clamped into it
            // first, because NumericUpDown throws for values outside Minimum and Maximum.
            numResultTop.Minimum = 0;
            numResultTop.Maximum = 9999;
            numResultTop.TabIndex = 0;

            btnOK = new Button();
            btnOK.Location = new Point(24, 52);
            btnOK.Size = new Size(70, 23);
            btnOK.Text = GraphViewSettings.BUTTON_OK;
            btnOK.TabIndex = 1;
            btnOK.Click += new EventHandler(btnOK_Click);

            btnCancel = new Button();
            btnCancel.Location = new Point(104, 52);
            btnCancel.Size = new Size(70, 23);
            btnCancel.Text = GraphViewSettings.BUTTON_CANCEL;
            btnCancel.TabIndex = 2;
            // With CancelButton set below, both Escape and this button close the dialog with
            // Cancel and leave ResultTop unchanged.
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(label);
            Controls.Add(numResultTop);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);

            Text = "number of identified chain";
            ClientSize = new Size(200, 88);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// 表示のたびに現在の値を読み込む(フォームは使い回される)
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible && Result != null)
            {
                // Clamped before assignment: a stored 12000 shows as 9999, a negative one as 0.
                numResultTop.Value = Math.Max(numResultTop.Minimum, Math.Min(numResultTop.Maximum, Result.ResultTop));
            }
            base.OnVisibleChanged(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Result != null)
            {
                decimal typed;
                // Text is read because a number typed but not yet committed may not be in Value
                // yet; text that doesn't parse leaves Value as it is.
                if (decimal.TryParse(numResultTop.Text, out typed))
                {
                    numResultTop.Value = Math.Max(numResultTop.Minimum, Math.Min(numResultTop.Maximum, typed));
                }
                // The cast drops any fraction of the decimal value.
                Result.ResultTop = (int)numResultTop.Value;
            }
            // For a modal dialog, this closes it with OK once the handler returns.
            DialogResult = DialogResult.OK;
            if (graphView != null)
            {
                // Redraws at the level already selected so the new ResultTop shows; with no
                // graphView the value is still stored but nothing is redrawn.
                graphView.UpdateMsLevel(graphView.SpecifiedMsLevel);
            }
        }
    }
}
