/*
 * Dialog that asks for an m/z range, the MS levels to include and an ion polarity, and returns
 * them as a SelectMSQuery. On load it copies the current query into the controls. On OK it
 * validates the input, builds a new query from the controls, sets DialogResult to OK and closes. A
 * query assigned to SelectMSQuery before the form loads is what the controls show, and after OK
 * the property holds the new query.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Jp.Go.Renlemex.Glyfin.Control;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    public partial class SelectMSForm : Form
    {
        private SelectMSQuery selectMSQuery;
        internal SelectMSQuery SelectMSQuery { get { return selectMSQuery; } set { selectMSQuery = value; } }

        public SelectMSForm()
        {
            InitializeComponent();
            // The field has no initializer, so this branch always runs; replacing the four flags
            // with zeros makes the default dialog open with every MS level unchecked, empty range
            // boxes (FromMz and ToMz are 0) and polarity ± (Polarity 2).
            if (selectMSQuery == null)
            {
                selectMSQuery = new SelectMSQuery();
                selectMSQuery.MsLevels = new List<int>( new int[4] );
            }

        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (!checkInput())
                return;

            selectMSQuery = new SelectMSQuery();
            selectMSQuery.MsLevels = new List<int>(new int[4]);
            // With only From filled, the range becomes a window one unit wide centred on it: From
            // 500 gives 499.5 to 500.5.
            if (txtToMz.Text == string.Empty)
            {
                selectMSQuery.FromMz = float.Parse(txtFromMz.Text) - 0.5f;
                selectMSQuery.ToMz = float.Parse(txtFromMz.Text) + 0.5f;
            }
            else
            {
                selectMSQuery.FromMz = float.Parse(txtFromMz.Text);
                selectMSQuery.ToMz = float.Parse(txtToMz.Text);
            }

            // The form closes only after this handler returns, so the level and polarity
            // assignments below still reach the query the caller reads.
            DialogResult = DialogResult.OK;
            // MsLevels slot 0 stands for MS1 and slot 3 for MS4; a ticked box stores 1 and an
            // unticked one stores 0.
            if (chkMS1.Checked)
                selectMSQuery.MsLevels[0] = 1;
            else
                selectMSQuery.MsLevels[0] = 0;

            if (chkMS2.Checked)
                selectMSQuery.MsLevels[1] = 1;
            else
                selectMSQuery.MsLevels[1] = 0;

            if (chkMS3.Checked)
                selectMSQuery.MsLevels[2] = 1;
            else
                selectMSQuery.MsLevels[2] = 0;

            if (chkMS4.Checked)
                selectMSQuery.MsLevels[3] = 1;
            else
                selectMSQuery.MsLevels[3] = 0;

            // Polarity codes: 0 is +, 1 is - and 2 is ±, matching the radio button suffixes.
            if (radPolarity0.Checked)
                selectMSQuery.Polarity = 0;
            else if(radPolarity1.Checked)
                selectMSQuery.Polarity = 1;
            else if(radPolarity2.Checked)
                selectMSQuery.Polarity = 2;

            this.Close();
        }

        /// <summary>
        /// Cancel leaves selectMSQuery untouched, so the property still holds the query from before
        /// the dialog opened.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SelectMSForm_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        /// <summary>
        /// A FromMz or ToMz of 0 or below shows as an empty box. MsLevels must hold at least four
        /// entries, or the indexing throws. A Polarity outside 0 to 2 leaves the radio buttons as
        /// the designer set them.
        /// </summary>
        private void LoadData()
        {
            if (selectMSQuery != null)
            {
                txtFromMz.Text = (selectMSQuery.FromMz > 0.0f)? selectMSQuery.FromMz.ToString():"";
                txtToMz.Text = (selectMSQuery.ToMz > 0.0f)?  selectMSQuery.ToMz.ToString() : "";
                if (selectMSQuery.MsLevels[0] == 1)
                    chkMS1.Checked = true;
                else
                    chkMS1.Checked = false;

        	    if (selectMSQuery.MsLevels[1] == 1)
                    chkMS2.Checked = true;
                else
                    chkMS2.Checked = false;

                if (selectMSQuery.MsLevels[2] == 1)
                    chkMS3.Checked = true;
                else
                    chkMS3.Checked = false;

                if (selectMSQuery.MsLevels[3] == 1)
                    chkMS4.Checked = true;
                else
                    chkMS4.Checked = false;

                if (selectMSQuery.Polarity == 0)
                    radPolarity0.Checked = true;

                if (selectMSQuery.Polarity == 1)
                    radPolarity1.Checked = true;

                if (selectMSQuery.Polarity == 2)
                    radPolarity2.Checked = true;
            }
        }

        /// <summary>
        /// Returns false at the first failing rule, after showing its message box; the From/To
        /// order is compared only when both boxes hold text.
        /// </summary>
        private bool checkInput()
        {

            if (txtFromMz.Text != string.Empty && txtToMz.Text != string.Empty)
            {
                if (float.Parse(txtFromMz.Text) > float.Parse(txtToMz.Text))
                {
                    MessageBox.Show("To of range is invalid .It cannot be From > To!", "GlyfinTMS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            if (!chkMS1.Checked && !chkMS2.Checked && !chkMS3.Checked && !chkMS4.Checked)
            {
                MessageBox.Show("MsLeve is invalid value .It cannot be Blank!", "GlyfinTMS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;

            }
            else if (!radPolarity0.Checked && !radPolarity1.Checked && !radPolarity2.Checked)
            {
                MessageBox.Show("Polarity is invalid value .It cannot be Blank!", "GlyfinTMS", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }


    }
}
