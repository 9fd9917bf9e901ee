/*
 * Drives File > Open (GlyTreeView.CreateTreeNode) on a shown main window, and the GlyProperties
 * settings file, checking which inputs become tree nodes and which message box text each one
 * produces. The constructor points XDG_DATA_HOME at a fresh temp folder and seeds
 * user_properties.xml there, so each window and GlyProperties instance a test makes reads and
 * writes settings only in that folder; Dispose restores the variable and deletes the folder. Open
 * wraps CreateTreeNode in TestData.CloseMessageBoxes so modal boxes can't block the test thread,
 * and Results reads back the root nodes. Converter tests point the READW tool at the script that
 * Stub finds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Jp.Go.Renlemex.Glyfin.Control;
using Jp.Go.Renlemex.Glyfin.Model;
using Xunit;

namespace Jp.Go.Renlemex.Glyfin.Tests
{
    /// <summary>
    /// File > Open through the converters on a real main window, and the user properties file.
    /// Each test gets its own user folder (XDG_DATA_HOME). Needs a display (xvfb-run).
    /// </summary>
    public class ConverterAndPropertiesTests : IDisposable
    {
        private readonly DirectoryInfo work;
        /// <summary>
        /// Makes the folder name unique and also names the .RAW files, so the converter output in
        /// the shared temp folder (id + ".mzXML") can be checked or planted without clashing with
        /// other runs.
        /// </summary>
        private readonly string id = Guid.NewGuid().ToString("N");
        /// <summary>
        /// Read before the constructor changes the variable so Dispose can put it back; null when
        /// it was unset, and setting null removes it again.
        /// </summary>
        private readonly string oldDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public ConverterAndPropertiesTests()
        {
            // Numbers in files and messages are compared as text, so each test starts from the
            // invariant culture; tests that switch to de-DE set it back before asserting.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            work = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "glyfin-test-" + id));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", work.CreateSubdirectory("data").FullName);
            // Proves LocalApplicationData follows XDG_DATA_HOME here; if it didn't, the program
            // would use the real user's settings and every settings assertion below would check
            // the wrong file. The expected path is built with "/", so it matches only where that
            // is the separator.
            Assert.Equal(work.FullName + "/data", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            // The test host is not the program folder: put the shipped settings where a first start copies them.
            File.Copy(AppDomain.CurrentDomain.BaseDirectory + "/properties.xml",
                work.CreateSubdirectory("data/Glyfin").FullName + "/user_properties.xml");
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", oldDataHome);
            // Recursive, so the seeded settings, generated mzXML files and spot folders under work
            // all go with it.
            work.Delete(true);
        }

        [Fact]
        public void RawFileGoesThroughItsConverterIntoTheTreeLikeAnMzXml()
        {
            FileInfo mzXml = TestData.WriteMzXml(work);
            string raw = Path.Combine(work.FullName, id + ".RAW");
            // The .RAW file is a byte copy of the mzXML, so once the converter turns it into mzXML
            // both nodes must hold the same scans.
            File.Copy(mzXml.FullName, raw);
            using (Sample.Sample window = OpenWindow())
            {
                // Single throws unless the settings list READW exactly once; the new Path changes
                // only this window's in-memory properties, not the file.
                window.Properties.ConverterTools.Single(t => t.Name == MzXMLConverterFactory.READW).Path = Stub();
                Assert.Null(Open(window, mzXml.FullName));
                Assert.Null(Open(window, raw));

                AnalysisResult[] results = Results(window);
                // Root nodes come back in the order the files were opened.
                Assert.Equal(new[] { "sample.mzXML", id + ".RAW" }, results.Select(r => Path.GetFileName(r.RawData.RawDataFile)));
                Assert.Equal(Nums(results[0]), Nums(results[1]));
                Assert.Same(window, results[1].GraphView.MdiParent);
                // The converter's output, named from the .RAW file's base name in the temp folder,
                // must be gone once it has been loaded.
                Assert.False(File.Exists(Path.GetTempPath() + id + ".mzXML"));
            }
        }

        [Fact]
        public void ExtensionWithNoConverterGivesTheProgramsMessageAndNoNode()
        {
            string path = Path.Combine(work.FullName, "x.unknown");
            File.Copy(TestData.WriteMzXml(work).FullName, path);
            using (Sample.Sample window = OpenWindow())
            {
                // The last message box text, exactly as the program words it for an extension with
                // no converter.
                Assert.Equal("can't create mzXML", Open(window, path));
                Assert.Empty(Results(window));
            }
        }

        [Fact]
        public void GlyThatFailsToOpenLeavesNoNodeAndTheNextGlyStillOpens()
        {
            string good = Path.Combine(work.FullName, "good.gly");
            string broken = Path.Combine(work.FullName, "broken.gly");
            using (Sample.Sample window = OpenWindow())
            {
                Assert.Null(Open(window, TestData.WriteMzXml(work).FullName));
                // Saving and then closing leaves good.gly on disk and the tree empty before the
                // broken copy is opened.
                window.GlyTreeView.SaveAsNode(good);
                window.GlyTreeView.CloseNode();
                // Without its results the graph window can't be built, after the file's node was added.
                XmlDocument doc = new XmlDocument();
                doc.Load(good);
                // ToList takes a snapshot; removing elements while walking the live list from
                // GetElementsByTagName would skip some.
                foreach (XmlNode result in doc.GetElementsByTagName("result").Cast<XmlNode>().ToList())
                {
                    result.ParentNode.RemoveChild(result);
                }
                doc.Save(broken);

                // The message carries the full path followed by a full stop.
                Assert.Equal("can't read " + broken + ".", Open(window, broken));
                Assert.Empty(Results(window));
                // Opening a good file straight after the failure shows the failed open left no
                // half-built node or state in the way.
                Assert.Null(Open(window, good));
                Assert.Equal(good, Assert.Single(Results(window)).ResultFile);
            }
        }

        [Fact]
        public void FolderOfSpotFilesIsMergedIntoOneFileInTheTree()
        {
            // One spot file per scan: the MS1 survey scan 1 and the MS2 scans 2, 3 and 5.
            DirectoryInfo spots = work.CreateSubdirectory("spots-" + id);
            XmlDocument doc = new XmlDocument();
            // Loading the generated mzXML as XML lets each chosen scan be cut out into its own
            // spot file.
            doc.Load(TestData.WriteMzXml(work).FullName);
            Dictionary<int, float> precursors = new Dictionary<int, float>();
            foreach (XmlElement scan in doc.GetElementsByTagName("scan").Cast<XmlElement>().ToList())
            {
                string num = scan.GetAttribute("num");
                // Scans 4 and 6 get no spot file.
                if (num == "1" || num == "2" || num == "3" || num == "5")
                {
                    XmlElement spot = (XmlElement)scan.CloneNode(true);
                    // MS2 scans nested inside their survey scan are removed, so each spot file
                    // holds exactly one scan.
                    foreach (XmlNode child in spot.SelectNodes("scan").Cast<XmlNode>().ToList())
                    {
                        spot.RemoveChild(child);
                    }
                    // Every spot file gets the same m/z range attributes.
                    spot.SetAttribute("lowMz", "100");
                    spot.SetAttribute("highMz", "2000");
                    // Each file wraps its single scan in just the mzXML and msRun elements.
                    File.WriteAllText(Path.Combine(spots.FullName, "scan" + num + ".mzXML"),
                        "<?xml version=\"1.0\"?>\n<mzXML><msRun>" + spot.OuterXml + "</msRun></mzXML>\n");
                }
            }
            using (Sample.Sample window = OpenWindow())
            {
                // The spot files and the merged file keep their dot decimals under a comma-decimal culture.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                // The folder path itself is opened, not one of its files; that is what merges the
                // spot files into one.
                Assert.Null(Open(window, spots.FullName));
                // Set back before asserting so float formatting in the assertion messages is not
                // affected.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

                AnalysisResult result = Assert.Single(Results(window));
                Assert.Equal(spots.Name, Path.GetFileName(result.RawData.RawDataFile));
                MsData data = result.AnalysisEntry.MsData;
                // Each MS2 scan, by rising precursor m/z, under its own copy of the survey scan.
                Assert.Equal(new[] { 1, 3, 5 }, data.GetScansByMsLevel(1).Select(s => s.Num));
                Assert.Equal(new[] { 2, 4, 6 }, data.GetScansByMsLevel(1).Select(s => s.Scans.Single().Num));
                float[] mz = data.GetScansByMsLevel(2).Select(s => s.PrecursorMz).ToArray();
                Assert.Equal(mz.OrderBy(m => m), mz);
                Assert.Equal(3, mz.Distinct().Count());
                // Under de-DE a dot decimal misread as a thousands separator would give a value
                // far outside this range, for example 1000.5 read as 10005.
                Assert.All(mz, m => Assert.InRange(m, 900f, 1300f));
                Assert.Same(window, result.GraphView.MdiParent);
            }
        }

        [Fact]
        public void PropertiesAppliedAreReadBackByANewInstance()
        {
            GlyProperties properties = new GlyProperties();
            // read loads user_properties.xml from the folder the constructor set up.
            properties.read();
            properties.AutosaveTime = 60000;
            // Each apply is given a different ActionType; the reread below expects both changes,
            // so the later ONLYGRID apply must keep what ONLYTIME wrote.
            properties.apply(ActionType.ONLYTIME);
            properties.ConverterTools.Single(t => t.Name == MzXMLConverterFactory.READW).Path = Stub();
            properties.apply(ActionType.ONLYGRID);

            // A new instance has only what apply wrote to disk to go by.
            GlyProperties back = new GlyProperties();
            back.read();

            Assert.Equal(60000, back.AutosaveTime);
            // All three converter rows in their order: READW with the new path, the other two as
            // shipped.
            Assert.Equal(new[] { "ReAdw " + Stub() + " RAW", "mzWiff mzWiff.exe wiff", "massWolf massWolf.exe folder" },
                back.ConverterTools.Select(t => t.Name + " " + t.Path + " " + t.FileType));
            Assert.True(File.Exists(work.FullName + "/data/Glyfin/user_properties.xml"));
        }

        [Fact]
        public void AutosaveBelowOneMinuteInTheSettingsStillStartsAndTheFieldTakesNoLessThanOne()
        {
            string file = work.FullName + "/data/Glyfin/user_properties.xml";
            // Replace does nothing if the text differs, so this depends on the shipped file
            // holding time="300000"; starting must still work with zero.
            File.WriteAllText(file, File.ReadAllText(file).Replace("time=\"300000\"", "time=\"0\""));
            using (Sample.Sample window = OpenWindow())
            {
                // Tools > Properties: 0 typed in the auto save field, then OK.
                Timer ok = new Timer() { Interval = 100 };
                ok.Tick += delegate
                {
                    PropertiesForm form = Application.OpenForms.OfType<PropertiesForm>().FirstOrDefault();
                    if (form != null && form.Visible)
                    {
                        // Stopped first so a tick during the click handling cannot act a second
                        // time.
                        ok.Stop();
                        form.Controls.Find("autesaveNumericUpDown", true).Single().Text = "0";
                        ((Button)form.Controls.Find("propertiesOKButton", true).Single()).PerformClick();
                    }
                };
                ok.Start();
                // The private handler, reached by reflection, returns only after the dialog has
                // closed.
                typeof(Sample.Sample).GetMethod("propertiesMenu_Click", System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });

                // 0 typed is raised to 60000 ms, one minute.
                Assert.Equal(60000, window.Properties.AutosaveTime);
            }
        }

        [Fact]
        public void RawFileItsConverterFailsOnGivesTheMessageAndNoNode()
        {
            string raw = Path.Combine(work.FullName, id + ".RAW");
            // Text that is not mzXML, so the conversion fails.
            File.WriteAllText(raw, "not converted");
            // An earlier file of the same name, left where the converter writes.
            string left = Path.GetTempPath() + id + ".mzXML";
            File.Copy(TestData.WriteMzXml(work).FullName, left);
            try
            {
                using (Sample.Sample window = OpenWindow())
                {
                    window.Properties.ConverterTools.Single(t => t.Name == MzXMLConverterFactory.READW).Path = Stub();
                    Assert.Equal("can't create mzXML", Open(window, raw));
                    Assert.Empty(Results(window));
                }
            }
            finally
            {
                // It lives in the shared temp folder, not under work, so Dispose would not remove
                // it.
                File.Delete(left);
            }
        }

        [Fact]
        public void SpotFileReadsUnderACommaDecimalCulture()
        {
            string spot = Path.Combine(work.FullName, "spot.mzXML");
            // Dot decimals and an exponent form, which a comma-decimal parse would misread.
            File.WriteAllText(spot, "<mzXML><msRun><scan num=\"2\" msLevel=\"2\" peaksCount=\"0\" lowMz=\"100.5\" highMz=\"2000\""
                + " basePeakMz=\"689.25\" basePeakIntensity=\"1.5e3\" totIonCurrent=\"3000\"><precursorMz precursorIntensity=\"20.5\">800.75</precursorMz>"
                + "<peaks></peaks></scan></msRun></mzXML>");
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Scan scan;
            try
            {
                scan = new WolffMzXmlReader().Read(spot).GetAllScans()[0];
            }
            finally
            {
                // Restored even if Read throws, so later tests keep the invariant culture.
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            }

            // 1.5e3 reads as 1500.
            Assert.Equal(new[] { 100.5f, 689.25f, 1500f, 20.5f, 800.75f },
                new[] { scan.LowMz, scan.BasePeakMz, scan.BasePeakIntensity, scan.PrecursorIntensity, scan.PrecursorMz });
        }

        [Fact]
        public void PositiveFieldsTakeAValueBelowOneTypedFromItsLeadingZero()
        {
            using (Form form = new Form())
            {
                CDataGridView grid = new CDataGridView() { Format = "0,2,0", Parent = form };
                grid.Columns.Add("type", "type");
                grid.Columns.Add("mass", "mass");
                grid.Columns.Add("major", "major");
                NumericTextBox box = new NumericTextBox() { Type = NumericType.POSITIVE, Parent = form };
                form.Show();
                // Edits the "mass" column, index 1.
                grid.CurrentCell = grid.Rows[0].Cells[1];
                Assert.True(grid.BeginEdit(false));
                // Appending one character at a time acts like typing: "0" and "0." must both be
                // accepted along the way, or the text could not end as "0.5".
                foreach (char c in "0.5")
                {
                    grid.EditingControl.Text += c;
                    box.Text += c;
                }
                Assert.Equal(new[] { "0.5", "0.5" }, new[] { grid.EditingControl.Text, box.Text });
            }
        }

        private static Sample.Sample OpenWindow()
        {
            Sample.Sample window = new Sample.Sample();
            // Show creates the window handle and its children before any file is opened; callers
            // dispose the window through using.
            window.Show();
            return window;
        }

        private static AnalysisResult[] Results(Sample.Sample window)
        {
            // Each root node's Tag is cast to AnalysisResult; a root with any other tag would
            // throw InvalidCastException.
            return window.GlyTreeView.TreeView1.Nodes.Cast<TreeNode>().Select(n => (AnalysisResult)n.Tag).ToArray();
        }

        private static IEnumerable<int> Nums(AnalysisResult result)
        {
            return result.AnalysisEntry.MsData.GetAllScans().Select(s => s.Num);
        }

        /// <summary>
        /// File > Open of the path, while a timer on this thread closes any message box that it
        /// shows; gives back the text of the last one (null if none came up).
        /// </summary>
        private static string Open(Sample.Sample window, string path)
        {
            string text = null;
            // The callback overwrites text on every box, so the last text shown wins; leaving the
            // using block disposes the timer.
            using (TestData.CloseMessageBoxes(shown => text = shown))
            {
                window.GlyTreeView.CreateTreeNode(path, new List<GraphView>());
            }
            return text;
        }

        /// <summary>
        /// The stand-in converter in stubs/, found above the test output folder.
        /// </summary>
        private static string Stub()
        {
            // Walks up from the test output folder towards the root; the nearest
            // stubs/mzxml-converter wins.
            for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string stub = Path.Combine(dir.FullName, "stubs", "mzxml-converter");
                if (File.Exists(stub))
                {
                    return stub;
                }
            }
            // Reached only when no folder up to the root holds the script.
            throw new FileNotFoundException("stubs/mzxml-converter");
        }

        [Fact]
        public void RawFileThatCantBeShownLeavesNoNode()
        {
            // Converted, loaded and put in the tree, but without peaks its graph window can't be built.
            string raw = Path.Combine(work.FullName, id + ".RAW");
            // Removes the text inside each peaks element but keeps its opening tag, so "<peaks
            // ...>data</peaks>" becomes "<peaks ...></peaks>" and the file stays well-formed.
            File.WriteAllText(raw, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(TestData.WriteMzXml(work).FullName),
                "(<peaks[^>]*>)[^<]*", "$1"));
            using (Sample.Sample window = OpenWindow())
            {
                window.Properties.ConverterTools.Single(t => t.Name == MzXMLConverterFactory.READW).Path = Stub();
                // The same message as a failed conversion, though the conversion itself worked.
                Assert.Equal("can't create mzXML", Open(window, raw));
                Assert.Empty(Results(window));
            }
        }

        [Fact]
        public void PropertiesShowTheImageToolPathAndStayOpenOnABrokenRejectSequence()
        {
            using (Sample.Sample window = OpenWindow())
            {
                string message = null;
                bool pathShown = false, stayedOpen = false;
                // On the General tab the path field is there; OK with an unclosed group in the reject sequences, then Cancel.
                Timer ok = new Timer() { Interval = 100 };
                ok.Tick += delegate
                {
                    PropertiesForm form = Application.OpenForms.OfType<PropertiesForm>().FirstOrDefault();
                    // message == null makes sure OK is pressed only once; after the message box
                    // closes, later ticks go to the branch below.
                    if (form != null && form.Visible && message == null)
                    {
                        // The path field must sit inside the General tab's panel, not just
                        // anywhere on the form.
                        pathShown = form.Controls.Find("GeneralPanel", true).Single().Controls.Find("imageMagickPath", true).Length == 1;
                        ((DataGridView)form.Controls.Find("rejectListDataGridView", true).Single()).Rows.Add("X(+");
                        ((Button)form.Controls.Find("propertiesOKButton", true).Single()).PerformClick();
                    }
                    else if (form != null && message != null)
                    {
                        // Still visible after the message means OK did not close the dialog on bad
                        // input.
                        stayedOpen = form.Visible;
                        // Closing ends the modal loop, so the reflected Invoke below returns.
                        form.Close();
                    }
                };
                Timer closer = TestData.CloseMessageBoxes(text => message = text);
                ok.Start();
                typeof(Sample.Sample).GetMethod("propertiesMenu_Click", System.Reflection.BindingFlags.Instance
                    | System.Reflection.BindingFlags.NonPublic).Invoke(window, new object[] { null, EventArgs.Empty });
                // Both timers are stopped so they don't go on ticking into the next test, which
                // runs on the same thread.
                ok.Stop();
                closer.Stop();

                Assert.True(pathShown);
                Assert.Equal("Please confirm the reject sequences.", message);
                Assert.True(stayedOpen);
            }
        }
    }
}
