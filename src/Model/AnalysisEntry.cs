/*
 * Ties one raw data file's MsData to the analyses run on it, along with the config holder and the
 * file it is saved to. New analyses take a copy of the user default config and a name that no
 * sibling tree node already uses. The entry keeps its own dirty flag and also reports dirty when
 * any analysis is dirty. Write first strips deleted assignments from every sugar chain, then saves
 * through AnalysisEntryWriter and clears all dirty flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Jp.Go.Renlemex.Glyfin.Graph;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AnalysisEntry
    {

        private AnalysisConfigHolder configHolder;

        private MsData msData;

        private String rawDataName;
        private FileInfo file;
        private List<Analysis> analysises;
        /// <summary>
        /// Covers changes to the entry itself, such as creating or removing analyses; the Dirty
        /// property also checks each analysis.
        /// </summary>
        private bool dirty;


        internal AnalysisConfigHolder ConfigHolder
        {
            get
            {
                return this.configHolder;
            }
            set
            {
                this.configHolder = value;
            }
        }

        internal FileInfo File
        {
            get
            {
                return this.file;
            }
            set
            {
                this.file = value;
            }
        }

        internal String RawDataName
        {
            get
            {
                return this.rawDataName;
            }
            set
            {
                this.rawDataName = value;
            }
        }

        internal MsData MsData
        {
            get
            {
                return this.msData;
            }
            set
            {
                this.msData = value;
            }
        }


        internal List<Analysis> Analysises
        {
            get
            {
                return this.analysises;
            }
        }


        internal bool Dirty
        {
            get
            {
                if (this.dirty)
                {
                    return true;
                }
                foreach (Analysis ana in this.analysises)
                {
                    if (ana.Dirty)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        internal AnalysisEntry()
        {
            this.analysises = new List<Analysis>();
            // A new entry starts dirty, so it counts as unsaved until its first Write.
            this.dirty = true;
        }

        internal void Write()
        {
            AnalysisEntryWriter writer = new AnalysisEntryWriter();
            //グラフビュー、および Graph左側のツリーで、ガイドを削除したときに、
            //chain上の単糖（ April ガイド で作成したもの）が削除されない不具合への対応
            DeleteChains(); 

            // If the writer throws, ClearDirty is skipped and the entry stays dirty.
            writer.Write(this, this.file);
            this.ClearDirty();
        }

        internal Analysis CreateAnalysis()
        {
            Analysis analysis = new Analysis(this.msData);

            // Uses the count before adding, so with two analyses the new one is "analysis2"; after
            // removals this can repeat an existing name.
            analysis.Name = "analysis" + this.analysises.Count;
            // configHolder and its UserDefaultConfig must be set before this call.
            analysis.Config = this.configHolder.UserDefaultConfig.Copy();


            this.analysises.Add(analysis);
            this.dirty = true;
            return analysis;
        }

        internal Analysis CreateAnalysis(TreeNode selectedNode)
        {
            Analysis ana = CreateAnalysis();
            String name = ana.Name;

            int add = 0;
            // Retries until no child of selectedNode has the name. With two analyses before the
            // call, "analysis2" is tried first; then Count is 3, so a clash tries "analysis3",
            // then "analysis4". The analysis is already in the list and marked dirty before the
            // name is settled.
            while (true)
            {
                for (TreeNode node = selectedNode.FirstNode; node != null; node = node.NextNode)
                {
                    if (name.Equals(node.Text))
                    {//同じ名称があった場合
                        name = null;
                        break;//これ以上ノードを探す必要はない
                    }
                }
                if (name != null)
                {//見つかっていない場合
                    break;//ぬける
                }
                name = "analysis" + (this.analysises.Count + add++);
            }

            ana.Name = name;

            return ana;
        }

        //解析結果から、削除されたシャトルに結び付いている単糖を削除する。
        //ガイドで削除された単糖がまだ解析結果に含まれていた場合、
        //解析結果を解析ファイルに保存することで削除された単糖が反映されてしまう不具合への対応
        internal void DeleteChains()
        {
            // For every analysis and scan, takes the result by scan number and skips it when it
            // has no deletions.
            List<Scan> scans = MsData.GetAllScans();
            foreach (Analysis ana in Analysises)
            {
                foreach (Scan scn in scans)
                {
                    Result res = ana.GetResult(scn.Num);
                    if (res.Dels.Count == 0)
                    {
                        continue;
                    }
                    foreach (SugarChain c in res.SugarChains)
                    {
                        foreach (Jp.Go.Renlemex.Glyfin.Graph.StringPoints del in res.Dels)
                        {
                            // Walks backwards so RemoveAt does not shift indices that are still to
                            // be checked. A monosaccharide is removed only when its source peak,
                            // destination peak and type name all match the deletion.
                            for (int i = c.Monosaccharides.Count; i > 0; i--)
                            {
                                if (c.Monosaccharides[i-1].SrcPeakNum == del.Assign.SrcPeakNum
                                    && c.Monosaccharides[i-1].DstPeakNum == del.Assign.DstPeakNum
                                    && c.Monosaccharides[i-1].Type.Name.Equals(del.Name))
                                {
                                    c.Monosaccharides.RemoveAt(i-1);
                                }
                            }
                        }
                    }
                }
            }
        }

        internal void RemoveAnalysis(Analysis analysis)
        {
            // Marks the entry dirty even when the analysis was not in the list.
            this.analysises.Remove(analysis);
            this.dirty = true;
        }
        internal void AddAnalysis(Analysis analysis)
        {
            // Leaves the entry's own flag as it is, so Dirty then depends on the added analysis's
            // own flag.
            this.analysises.Add(analysis);
        }

        internal void ClearDirty()
        {
            // Clears both levels, so Dirty returns false until the next change.
            this.dirty = false;
            foreach (Analysis ana in this.analysises)
            {
                ana.ClearDirty();
            }
        }
    }
}
