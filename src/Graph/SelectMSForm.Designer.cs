namespace Jp.Go.Renlemex.Glyfin.Graph
{
    partial class SelectMSForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectMSForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radPolarity2 = new System.Windows.Forms.RadioButton();
            this.radPolarity1 = new System.Windows.Forms.RadioButton();
            this.radPolarity0 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkMS4 = new System.Windows.Forms.CheckBox();
            this.chkMS3 = new System.Windows.Forms.CheckBox();
            this.chkMS2 = new System.Windows.Forms.CheckBox();
            this.chkMS1 = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtToMz = new Jp.Go.Renlemex.Glyfin.Control.NumericTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFromMz = new Jp.Go.Renlemex.Glyfin.Control.NumericTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtToMz);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtFromMz);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(294, 228);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "TIC";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radPolarity2);
            this.groupBox3.Controls.Add(this.radPolarity1);
            this.groupBox3.Controls.Add(this.radPolarity0);
            this.groupBox3.Location = new System.Drawing.Point(42, 165);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(182, 47);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "polarity";
            // 
            // radPolary2
            // 
            this.radPolarity2.AutoSize = true;
            this.radPolarity2.Checked = true;
            this.radPolarity2.Location = new System.Drawing.Point(131, 19);
            this.radPolarity2.Name = "radPolary2";
            this.radPolarity2.Size = new System.Drawing.Size(35, 15);
            this.radPolarity2.TabIndex = 2;
            this.radPolarity2.TabStop = true;
            this.radPolarity2.Text = "±";
            this.radPolarity2.UseVisualStyleBackColor = true;
            // 
            // radPolary1
            // 
            this.radPolarity1.AutoSize = true;
            this.radPolarity1.Location = new System.Drawing.Point(79, 18);
            this.radPolarity1.Name = "radPolary1";
            this.radPolarity1.Size = new System.Drawing.Size(29, 15);
            this.radPolarity1.TabIndex = 1;
            this.radPolarity1.Text = "-";
            this.radPolarity1.UseVisualStyleBackColor = true;
            // 
            // radPolary0
            // 
            this.radPolarity0.AutoSize = true;
            this.radPolarity0.Location = new System.Drawing.Point(22, 18);
            this.radPolarity0.Name = "radPolary0";
            this.radPolarity0.Size = new System.Drawing.Size(29, 15);
            this.radPolarity0.TabIndex = 0;
            this.radPolarity0.Text = "+";
            this.radPolarity0.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkMS4);
            this.groupBox2.Controls.Add(this.chkMS3);
            this.groupBox2.Controls.Add(this.chkMS2);
            this.groupBox2.Controls.Add(this.chkMS1);
            this.groupBox2.Location = new System.Drawing.Point(24, 82);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(239, 60);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "MSLevel";
            // 
            // chkMS4
            // 
            this.chkMS4.AutoSize = true;
            this.chkMS4.Checked = true;
            this.chkMS4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMS4.Location = new System.Drawing.Point(167, 29);
            this.chkMS4.Name = "chkMS4";
            this.chkMS4.Size = new System.Drawing.Size(46, 15);
            this.chkMS4.TabIndex = 3;
            this.chkMS4.Text = "MS4";
            this.chkMS4.UseVisualStyleBackColor = true;
            // 
            // chkMS3
            // 
            this.chkMS3.AutoSize = true;
            this.chkMS3.Checked = true;
            this.chkMS3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMS3.Location = new System.Drawing.Point(123, 29);
            this.chkMS3.Name = "chkMS3";
            this.chkMS3.Size = new System.Drawing.Size(46, 15);
            this.chkMS3.TabIndex = 2;
            this.chkMS3.Text = "MS3";
            this.chkMS3.UseVisualStyleBackColor = true;
            // 
            // chkMS2
            // 
            this.chkMS2.AutoSize = true;
            this.chkMS2.Checked = true;
            this.chkMS2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMS2.Location = new System.Drawing.Point(71, 29);
            this.chkMS2.Name = "chkMS2";
            this.chkMS2.Size = new System.Drawing.Size(46, 15);
            this.chkMS2.TabIndex = 1;
            this.chkMS2.Text = "MS2";
            this.chkMS2.UseVisualStyleBackColor = true;
            // 
            // chkMS1
            // 
            this.chkMS1.AutoSize = true;
            this.chkMS1.Checked = true;
            this.chkMS1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMS1.Location = new System.Drawing.Point(19, 29);
            this.chkMS1.Name = "chkMS1";
            this.chkMS1.Size = new System.Drawing.Size(46, 15);
            this.chkMS1.TabIndex = 0;
            this.chkMS1.Text = "MS1";
            this.chkMS1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(212, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(25, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "m/z";
            // 
            // txtToMz
            // 
            this.txtToMz.EmptyCheckMessage = null;
            this.txtToMz.IsCheckEmpty = false;
            this.txtToMz.Location = new System.Drawing.Point(155, 37);
            this.txtToMz.Max = 0;
            this.txtToMz.Maxlimit = false;
            this.txtToMz.Min = 0;
            this.txtToMz.Minlimit = true;
            this.txtToMz.Name = "txtToMz";
            this.txtToMz.Size = new System.Drawing.Size(51, 19);
            this.txtToMz.TabIndex = 3;
            this.txtToMz.Type = Jp.Go.Renlemex.Glyfin.Control.NumericType.NUMERIC;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(138, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(11, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "-";
            // 
            // txtFromMz
            // 
            this.txtFromMz.EmptyCheckMessage = "From of range is invalid value.  It cannot be blank.";
            this.txtFromMz.IsCheckEmpty = true;
            this.txtFromMz.Location = new System.Drawing.Point(81, 37);
            this.txtFromMz.Max = 0;
            this.txtFromMz.Maxlimit = false;
            this.txtFromMz.Min = 0;
            this.txtFromMz.Minlimit = true;
            this.txtFromMz.Name = "txtFromMz";
            this.txtFromMz.Size = new System.Drawing.Size(51, 19);
            this.txtFromMz.TabIndex = 1;
            this.txtFromMz.Type = Jp.Go.Renlemex.Glyfin.Control.NumericType.NUMERIC;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "range:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(76, 279);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(161, 279);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SelectMSForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 325);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectMSForm";
            this.Text = "SelectMS";
            this.Load += new System.EventHandler(this.SelectMSForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private Jp.Go.Renlemex.Glyfin.Control.NumericTextBox txtToMz;
        private System.Windows.Forms.Label label2;
        private Jp.Go.Renlemex.Glyfin.Control.NumericTextBox txtFromMz;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radPolarity0;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkMS4;
        private System.Windows.Forms.CheckBox chkMS3;
        private System.Windows.Forms.CheckBox chkMS2;
        private System.Windows.Forms.CheckBox chkMS1;
        private System.Windows.Forms.RadioButton radPolarity2;
        private System.Windows.Forms.RadioButton radPolarity1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;

    }
}
