/*
 * Hosts the tree of analysis results, where each root node at level 0 carries an AnalysisResult in
 * its Tag and each analysis node two levels below carries an AnalysisTree. rawDataMenu_Click
 * creates an analysis under the selected level 1 node and gives it a Rename, Set Default and
 * Delete menu. The close, save and path methods all climb from the selected node to its root to
 * reach the AnalysisResult. Renaming is split in two: AnalysisRename switches the tree into label
 * editing, and treeView1_afterLabelEdit checks the typed label and writes it back to the
 * AnalysisTree.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using Jp.Go.Renlemex.Glyfin.Model;
using Jp.Go.Renlemex.Glyfin.Control;


namespace Jp.Go.Renlemex.Glyfin.Control
{
    /// <summary>
    /// treeView1 の概要の説明です。
    /// </summary>
    internal class TreeViewForm : Form
    {
        /// <summary>
        /// Created in InitializeComponent and shared with callers through TreeView1, which they use
        /// to add and select nodes.
        /// </summary>
        private TreeView treeView1;
        private System.ComponentModel.IContainer components = null;

        internal TreeViewForm()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        internal TreeView TreeView1
        {
            get
            {
                return this.treeView1;
            }
        }

        /// <summary>
        /// コード解析は、生データ/異性体情報を使用して実行する時に使用します。
        /// 新規に、コード解析の解析シートが生成される
        /// </summary>
        internal void rawDataMenu_Click(object sender, System.EventArgs e)
        {
            // The selected node must be a level 1 node whose parent is a root carrying an
            // AnalysisResult; the cast and the Parent access rely on that.
            TreeNode selectedNode = TreeView1.SelectedNode;
            TreeNode parentNode = selectedNode.Parent;
            AnalysisResult analysisResult = (AnalysisResult)parentNode.Tag;

            // analysis セットの番号は、１から起動したとき、現在のリストの末尾の次につけるように設定する
            int analysis_no = analysisResult.Analysises.Count + 1;
            // The number follows the current count, so with two analyses already stored the new
            // one is named "analysis3".
            string analysis_tag = "analysis" + analysis_no;

            // analysis セットを生成しています。
            AnalysisTree analysis = new AnalysisTree();
            analysis.Name = analysis_tag;
            // analysis の親を設定している
            analysis.Parent = analysisResult;

            //  analysis セットを引数のresultに保存
            analysisResult.Analysises.Add(analysis);

            // ツリーにセットを追加して表示させます
            TreeNode newNode = new TreeNode(analysis_tag);

            // ツリーのノードと AnalysisTree を結びつけます。
            newNode.Tag = analysis;
            
            // ツリールートにセットを追加します。
            ContextMenuStrip contextMenuTreeNodeAnalysis = new ContextMenuStrip();
            // Each menu item is bound to a handler on this form, and those handlers act on
            // whatever node is selected when they run.
            contextMenuTreeNodeAnalysis.Items.Add("Rename", null, new EventHandler
                (this.AnalysisRename));
            contextMenuTreeNodeAnalysis.Items.Add("Set Default", null, new EventHandler
                (this.AnalysisSetDefault));
            contextMenuTreeNodeAnalysis.Items.Add("Delete", null, new EventHandler
                (this.AnalysisDelete));

            newNode.ContextMenuStrip = contextMenuTreeNodeAnalysis;
            // Added under the level 1 selection, the new node lands at level 2, which is the only
            // level AnalysisRename accepts.
            selectedNode.Nodes.Add(newNode);

            //ツリーを拡げる
            selectedNode.Expand();
            TreeView1.Refresh();

            AnalysisForm analysisForm = new AnalysisForm();
            // The node and the model entry already exist before the dialog opens, and ShowDialog
            // blocks this handler until the analysis form closes.
            analysisForm.ShowDialog();
            analysisForm.Dispose();
        }

        /// <summary>
        /// ファイルクローズ時の処理
        /// </summary>
        internal void CloseNode()
        {
            // 現在のルールノードを取得
            TreeNode selectedNode = TreeView1.SelectedNode;

            // With nothing selected there is no result to close, so nothing happens.
            if (selectedNode == null)
            {
                return;
            }

            // 選択したノードの親を取得
            TreeNode parentNode = selectedNode.Parent;

            // A root node has no parent, so the climb starts from the node itself.
            if (parentNode == null)
            {
                parentNode = selectedNode;
            }

            // Climbs to level 0; for a selected level 2 node the loop runs twice and ends on the
            // root that holds the AnalysisResult.
            while (parentNode.Level != 0)
            {
                parentNode = parentNode.Parent;
            }

            AnalysisResult analysisResult = (AnalysisResult)parentNode.Tag;
            if (MessageBox.Show("Do you save " + parentNode.Text + "?", "Save",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
            }

           //解析結果フォームを消します。
           analysisResult.GraphView.Close();

           //ツリーのノードを消します。
           parentNode.Remove();
        }

        /// <summary>
        /// ファイル保存時の処理
        /// </summary>
        internal void SaveAsNode(string strAnaResultFile)
        {
            // 現在のルールノードを取得
            TreeNode selectedNode = TreeView1.SelectedNode;

            if (selectedNode == null)
            {
                return;
            }

            // 選択したノードの親を取得
            TreeNode parentNode = selectedNode.Parent;

            if (parentNode == null)
            {
                parentNode = selectedNode;
            }

            while (parentNode.Level != 0)
            {
                parentNode = parentNode.Parent;
            }

            AnalysisResult analysisResult = (AnalysisResult)parentNode.Tag;
            // Records the chosen path on the result and retitles the root with the file name only,
            // so a path ending in run1.dat shows as "run1.dat".
            analysisResult.ResultFile = strAnaResultFile;
            parentNode.Tag = analysisResult;
            parentNode.Text = System.IO.Path.GetFileName(strAnaResultFile);

        }

        /// <summary>
        /// ファイル保存時の処理
        /// </summary>
        internal void SaveNode()
        {
            // 現在のルールノードを取得
            TreeNode selectedNode = TreeView1.SelectedNode;

            if (selectedNode == null)
            {
                return;
            }

            // 選択したノードの親を取得
            TreeNode parentNode = selectedNode.Parent;

            if (parentNode == null)
            {
                parentNode = selectedNode;
            }

            while (parentNode.Level != 0)
            {
                parentNode = parentNode.Parent;
            }

            AnalysisResult analysisResult = (AnalysisResult)parentNode.Tag;
            string analysisResultPath = analysisResult.ResultFile;
        }

        /// <summary>
        /// ファイルオープン時の処理
        /// </summary>
        internal string GetSelectedAnalysisResultFilePath()
        {
            // 現在のルールノードを取得
            TreeNode selectedNode = TreeView1.SelectedNode;

            // Callers get null when nothing is selected and must handle that before using the
            // path.
            if (selectedNode == null)
            {
                return null;
            }

            // 選択したノードの親を取得
            TreeNode parentNode = selectedNode.Parent;

            if (parentNode == null)
            {
                parentNode = selectedNode;
            }

            while (parentNode.Level != 0)
            {
                parentNode = parentNode.Parent;
            }

            AnalysisResult analysisResult = (AnalysisResult)parentNode.Tag;

            return analysisResult.ResultFile;
        }

        /// <summary>
        /// コード解析のラベルをリネームします
        /// </summary>
        private void AnalysisRename(System.Object sender, System.EventArgs e)
        {
            // 現在のルールノードを取得
            TreeNode selectedNode = TreeView1.SelectedNode;

            // 呼ばれたノードの親を取得
            TreeNode parentNode = selectedNode?.Parent;

            // Only analysis nodes at level 2 can be renamed; results and their level 1 nodes are
            // left alone.
            if (selectedNode != null && selectedNode.Level == 2)
            {
                // ラベル編集モードにセットします
                treeView1.LabelEdit = true;

                if (!selectedNode.IsEditing)
                {
                    // BeginEdit opens the in-place editor, and the typed text arrives later in
                    // treeView1_afterLabelEdit.
                    selectedNode.BeginEdit();
                }
            }
        }

        /// <summary>
        /// コード解析のツリー ノードを削除する
        /// </summary>
        private void AnalysisDelete(System.Object sender, System.EventArgs e)
        {
            // 現在のルールノードを取得
            TreeNode selectedNode = TreeView1.SelectedNode;
            
            // Button2 makes "No" the default, so pressing Enter does not delete.
            if (MessageBox.Show("Do you delete " + selectedNode.Text,
                "Delete Analysis", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                AnalysisTree analysis = (AnalysisTree)selectedNode.Tag;
                AnalysisResult rootAnalysis = analysis.Parent;

                // The analysis leaves its parent's list before the node leaves the tree, keeping
                // the model and the tree in step.
                rootAnalysis.Analysises.Remove(analysis);

                selectedNode.Remove();
            }
        }

        /// <summary>
        /// コード解析の default を 設定する
        /// </summary>
        private void AnalysisSetDefault(System.Object sender, System.EventArgs e)
        {
            MessageBox.Show("setDefault");
        }

        /// <summary>
        /// NodeAfterLabelEdit イベントの発生するタイミングは、ユーザが指定したラベルに
        /// アプリケーションで変更するタイミングです。
        /// </summary>
        private void treeView1_afterLabelEdit(object sender,
            System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            // The node being edited is the selected one, because AnalysisRename started the edit
            // on the selection, so its Tag is the AnalysisTree to rename.
            TreeNode selectedNode = TreeView1.SelectedNode;
            TreeNode parentNode = selectedNode.Parent;

            /*
             * NodeLabelEditEventHandlerは引数にNodeLabelEditEventArgs型の
             * オブジェクトを渡します。
             * その中のプロパティで、以下のものがあります。
             * 
             * bool CancelEdit:ラベル編集をキャンセルするかどうかを表すbool値。 
             *                 デフォルトはfalse。trueにすると、変更前の文字列に戻る。
             *                 今回のように、.を含んだ文字列を入力すると、ラベル編集を
             *                 キャンセルするようにしてあります。
             * string Label:編集中のラベル文字列(変更前の文字列を取得したいときは、こっち)
             * TreeNode Node:編集対象のTreeNode
             */

            //ノードが空でないか(Nullでないか)
            if (e.Label != null)
            {
                // Label is null when the user cancels the edit, and in that case nothing here
                // runs; label editing is still switched off below.
                if (e.Label.Length > 0)
                {
                    // Labels containing '@', '.', ',' or '!' are refused; any other non-empty text
                    // is accepted.
                    if (e.Label.IndexOfAny(new char[]{'@', '.', ',', '!'}) == -1)
                    {
                        // 文字列をチェックして編集を抜けます
                        e.Node.EndEdit(false);

                        // 変更されたことを css に tag 値を保持する
                        AnalysisTree analysis = (AnalysisTree)selectedNode.Tag;
                        // Copying the label into the AnalysisTree keeps the model's name equal to
                        // what the tree shows.
                        analysis.Name = e.Label;
                    }
                    else
                    {
                        /* 変更前の文字列に戻す */
                        e.CancelEdit = true;
                        // CancelEdit restores the previous text, and the following BeginEdit
                        // reopens the editor so the user can try again at once.
                        MessageBox.Show("Invalid tree node label.\n" +
                            "The invalid characters are: '@','.', ',', '!'", "Node Label Edit");
                        //ユーザが更にノードを編集できるよにする
                        e.Node.BeginEdit();
                    }
                }
                else
                {
                    //ユーザが文字指定しない場合
                    e.CancelEdit = true;
                    // An empty label is treated like an invalid one: the old text is restored and
                    // editing reopens.
                    MessageBox.Show("Invalid tree node label.\nThe label cannot be blank",
                        "Node Label Edit");
                    e.Node.BeginEdit();
                }
            }
            //編集作業が終わってしまったので、treeView1の設定を元に戻す
            treeView1.LabelEdit = false; 
        }

        /// <summary>
        /// 使用されているリソースに対してクリーンアップを実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit Dispose, not from the
            // finalizer path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(TreeViewForm));
            this.treeView1 = new TreeView();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(284, 463);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterLabelEdit += new
                NodeLabelEditEventHandler(this.treeView1_afterLabelEdit);
            // 
            // TreeViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 463);
            this.Controls.Add(this.treeView1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TreeViewForm";
            this.Text = "TreeView";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
