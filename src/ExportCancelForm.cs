/*
 * Shows a small fixed dialog with an "Exporting html files..." label and an Abort button. It has
 * no title-bar close box, so the only control that ends it is Abort, which sets DialogResult to OK
 * and so closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin {
	/// <summary>
	/// エクスポートキャンセル用ダイアログ
	/// </summary>
	public class ExportCancelForm : Form {
		private Button btnAbort;
		private Label label1;
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
		public ExportCancelForm() {
            InitializeComponent();
		}
		
		/// <summary>
		/// キャンセルボタンのハンドラ。親処理で脱出条件に使用
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAbort_Click(object sender, EventArgs e) {
			this.DialogResult = DialogResult.OK;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.btnAbort = new Button();
			this.label1 = new Label();
			this.SuspendLayout();
			// btnAbort
			this.btnAbort.Location = new Point(51, 51);
			this.btnAbort.Name = "btnAbort";
			this.btnAbort.Size = new Size(75, 23);
			this.btnAbort.TabIndex = 0;
			this.btnAbort.Text = "Abort";
			this.btnAbort.UseVisualStyleBackColor = true;
			this.btnAbort.Click += new EventHandler(this.btnAbort_Click);
			// label1
			this.label1.AutoSize = true;
			this.label1.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
			this.label1.Location = new Point(31, 19);
			this.label1.Name = "label1";
			this.label1.Size = new Size(124, 13);
			this.label1.TabIndex = 1;
			this.label1.Text = "Exporting html files...";
			// ExportCancelForm
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(178, 91);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnAbort);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportCancelForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Exporting...";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
    }	
}
