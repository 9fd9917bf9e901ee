/*
 * Builds a vertical stack of Panels held in nested horizontal SplitContainers and manages the
 * panels' heights, minimum heights and which panels keep their height when the stack resizes.
 * Container i holds panel i in Panel1 and the next container in Panel2, except that the
 * second-to-last container holds the last panel directly in Panel2. The list also holds one extra
 * trailing container, so both lists have the same count. A panel's height and minimum live on
 * container id for every panel but the last, and on Panel2 of container id-1 for the last. Fixing
 * is expressed through FixedPanel on these containers, and the helpers translate a panel index
 * into those settings.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Graph
{
    class SplitContainerGroup
    {
        //from top to bottom
        private List<SplitContainer> splitContainers;
        internal List<SplitContainer> SplitContainers
        {
            get { return splitContainers; }
            set { splitContainers = value; }
        }

        //from top to bottom
        private List<Panel> panels;
        internal List<Panel> Panels
        {
            get { return panels; }
            set { panels = value; }
        }

        /// <summary>
        /// num > 1
        /// </summary>
        /// <param name="num"></param>
        internal SplitContainerGroup(int num)
        {
            // With num below 2, the last-panel branch runs at i = 0 and indexes container -1, so
            // at least two panels are required.
            panels = new List<Panel>();
            splitContainers = new List<SplitContainer>();
            for (int i = 0; i < num; i++)
            {
                Panel panel = new Panel();
                DoPanelSettings(panel);
                panels.Add(panel);
                // Example with num = 3: panel0 goes into container0.Panel1, container1 into
                // container0.Panel2, panel1 into container1.Panel1 and panel2 into
                // container1.Panel2; container2 is created and listed but holds nothing.
                if (i == num - 1)
                {
                    SplitContainer sc = new SplitContainer();
                    DoSplitContainerSettings(sc);
                    splitContainers.Add(sc);
                    splitContainers[i - 1].Panel2.Controls.Add(panel);
                    // The last panel gets no minimum of its own, and the splitter above it is
                    // pushed toward the bottom, giving the panel above it the space at first.
                    splitContainers[i - 1].Panel2MinSize = 0;
                    splitContainers[i - 1].SplitterDistance = splitContainers[i - 1].Size.Height;
                }
                else
                {
                    SplitContainer sc = new SplitContainer();
                    DoSplitContainerSettings(sc);
                    splitContainers.Add(sc);
                    sc.Panel1.Controls.Add(panel);
                    if (i != 0)
                    {
                        splitContainers[i - 1].Panel2.Controls.Add(sc);
                    }
                }
            }
        }

        /// <summary>
        /// Set the height of the panel.
        /// </summary>
        /// <param name="height"></param>
        /// <param name="id"></param>
        internal void SetPanelHeight(int height, int id)
        {
            // The last panel has no container of its own, so its Height is set directly; every
            // other panel's height is the SplitterDistance of its container, which measures
            // Panel1.
            if (id == panels.Count - 1)
            {
                panels[id].Height = height;
            }
            else
            {
                // A distance the container rejects raises an exception that is swallowed, leaving
                // the splitter where it was.
                try
                {
                    splitContainers[id].SplitterDistance = height;
                }
                catch
                { 
                    //When glyfin is maximized, there is a case where height cannot be set. But in this case, there is no need to do anything.
                }

            }
        }

        /// <summary>
        /// Get the height of the panel.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal int GetPanelHeight(int id)
        {
            // Mirrors SetPanelHeight: the last panel reports its own Height, and the others report
            // the splitter distance of their container.
            if (id == panels.Count - 1)
            {
                return panels[id].Height;
            }
            else
            {
                return splitContainers[id].SplitterDistance;
            }
        }

        /// <summary>
        /// Set the specified panel as the fixed panel.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal bool SetPanelFixed(int id)
        {
            // A container can fix only one of its two sides. A panel is therefore fixed either
            // directly or by fixing the enclosing container's lower side while the other side of
            // its own container is already fixed; see IsPanelFixed.
            if (IsPanelFixed(id))
            {
                return true;
            }
            var list = GetPanelIsFixedList();
            list.RemoveAt(id);
            // Refuses when every other panel is already fixed, so at least one panel stays free to
            // absorb size changes.
            if (!ExistFalse(list))
            {
                return false;
            }
            if (id == panels.Count - 1)
            {
                // If container id-1 does not fix panel id-1, fix its Panel2. Otherwise fix the
                // lower side of container id-2, whose Panel2 holds both of the last two panels.
                // With only two panels that branch is not reached, because a fixed panel 0 makes
                // the check above return false.
                if (splitContainers[id - 1].FixedPanel == FixedPanel.None || splitContainers[id - 1].FixedPanel != FixedPanel.Panel1)
                {
                    splitContainers[id - 1].FixedPanel = FixedPanel.Panel2;
                }
                else
                {
                    splitContainers[id - 2].FixedPanel = FixedPanel.Panel2;
                }
            }
            else
            {
                // Fix Panel1 unless the container already fixes Panel2 for the panels below. In
                // that case, enclosing container id-1 fixes its Panel2 instead; panel 0 has no
                // enclosing container, so it cannot be fixed then.
                if (splitContainers[id].FixedPanel == FixedPanel.None || splitContainers[id].FixedPanel != FixedPanel.Panel2)
                {
                    splitContainers[id].FixedPanel = FixedPanel.Panel1;
                }
                else
                {
                    if (id == 0)
                    {
                        return false;
                    }
                    splitContainers[id - 1].FixedPanel = FixedPanel.Panel2;
                }
            }
            return true;
        }

        /// <summary>
        /// Set the fixed panel to nothing fixed.
        /// </summary>
        /// <param name="id"></param>
        internal void SetPanelNotFixed(int id)
        {
            if (!IsPanelFixed(id))
            {
                return;
            }
            // Snapshots which panels are fixed, clears every container, then re-fixes each
            // previously fixed panel except id in top-to-bottom order, since one panel's indirect
            // setting can rely on another's.
            var lists = GetPanelIsFixedList();
            for (int i = 0; i < splitContainers.Count; i++)
            {
                splitContainers[i].FixedPanel = FixedPanel.None;
            }
            for (int i = 0; i < panels.Count; i++)
            {
                if (i == id)
                {
                    continue;
                }
                if (lists[i])
                    SetPanelFixed(i);
            }
        }

        /// <summary>
        /// Get whether the specified panel is fixed or not.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal bool IsPanelFixed(int id)
        {
            //panels.Count >= 2
            if (id == panels.Count - 1)
            {
                // The last panel is fixed directly through Panel2 of container id-1. It is also
                // fixed when container id-2 fixes its lower block and container id-1 fixes the
                // panel above, leaving this panel the only free part of a fixed-height block.
                if (splitContainers[id - 1].FixedPanel == FixedPanel.Panel2)
                    return true;
                else if (id - 2 >= 0 && splitContainers[id - 2].FixedPanel == FixedPanel.Panel2 && splitContainers[id - 1].FixedPanel == FixedPanel.Panel1)
                    return true;
            }
            else
            {
                // Other panels are fixed directly through Panel1. They are also fixed when the
                // enclosing container fixes its lower block and this container fixes the panels
                // below, which holds this panel's height too.
                if (splitContainers[id].FixedPanel == FixedPanel.Panel1)
                    return true;
                if (id != 0 && splitContainers[id - 1].FixedPanel == FixedPanel.Panel2 && splitContainers[id].FixedPanel == FixedPanel.Panel2)
                    return true;
            }
            return false;

        }

        /// <summary>
        /// Set the minimum height of the panel.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="minSize"></param>
        internal void SetPanelMinSize(int id, int minSize)
        {
            //Set the target panel to Panel1MinSize.
            if (id != panels.Count - 1)
            {
                // The last panel's minimum is instead set in the loop below, as Panel2MinSize of
                // container id-1.
                splitContainers[id].Panel1MinSize = minSize;
            }

            //Set Panel2MinSize to optimize the configuration of the entire panel.
            for(int i = panels.Count - 1; i >= 0; i--)
            { 
                if(i == panels.Count - 1)
                {
                    if (id == i)
                    {
                        splitContainers[id - 1].Panel2MinSize = minSize;
                    }
                    continue;
                }
                // Panel 0 has no enclosing container, so there is nothing to set for it.
                if (i == 0)
                {
                    continue;
                }
                // Container i-1's Panel2 holds panels i through the last, so its minimum is the
                // sum of their minimums, with minSize used for id. Example with three panels, id =
                // 1, minSize = 50 and a last-panel minimum of 20: container1.Panel1MinSize becomes
                // 50 and container0.Panel2MinSize becomes 70.
                int sumMinSize = 0;
                for(int j = splitContainers.Count - 1; j >= i; j--)
                {
                    if(j == id)
                    {
                        sumMinSize += minSize;
                        continue;
                    }
                    sumMinSize += GetPanelMinSize(j);
                }
                splitContainers[i - 1].Panel2MinSize = sumMinSize;
            }
        }

        /// <summary>
        /// Get the minimum height of the panel.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal int GetPanelMinSize(int id)
        {
            // Reads the last panel's minimum from Panel2MinSize of the container above it, where
            // SetPanelMinSize writes it.
            if (id == panels.Count - 1)
            {
                return splitContainers[id - 1].Panel2MinSize;
            }
            return splitContainers[id].Panel1MinSize;
        }

        /// <summary>
        /// Return the root splitContainer.
        /// </summary>
        /// <returns></returns>
        internal SplitContainer GetRoot()
        {
            // The outermost container, which holds all the others and is the one to place in a
            // parent control.
            return splitContainers[0];

        }


        private List<bool> GetPanelIsFixedList()
        {
            var bools = new List<bool>();
            for (int i = 0; i < panels.Count; i++)
            {
                bools.Add(IsPanelFixed(i));
            }
            return bools;
        }

        /// <summary>
        /// True if any entry is false; an empty list gives false.
        /// </summary>
        private bool ExistFalse(List<bool> bools)
        {
            for (int i = 0; i < bools.Count; i++)
            {
                if (!bools[i])
                    return true;
            }
            return false;
        }

        private void DoSplitContainerSettings(SplitContainer splitContainer)
        {
            // Horizontal orientation stacks Panel1 above Panel2, and Fill docking lets each nested
            // container take the whole of its parent side.
            splitContainer.Orientation = Orientation.Horizontal;
            splitContainer.BorderStyle = BorderStyle.FixedSingle;
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.TabStop = false;
        }

        private void DoPanelSettings(Panel panel)
        {
            panel.Dock = DockStyle.Fill;
            panel.TabStop = false;
        }
    }
}
