/*
 * Holds application settings and moves them between XML files and fields. read loads the per-user
 * file under the local application data folder. If that file is missing, read first copies the
 * default properties.xml from the startup folder; in restore mode it reads the default directly.
 * write loads the per-user file, overwrites the selected sections and saves it in place. The
 * actionType field, set by restore and apply, decides which sections both methods touch, and it
 * stays in effect for later direct calls to read or write.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Windows.Forms;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    class GlyProperties
    {

        internal string PROPERTIES_File = "user_properties.xml";
        private string glyfinDir = "Glyfin";

        /// <summary>
        /// Autosave interval in milliseconds. read never leaves it below 60000.
        /// </summary>
        private int autosavetime = 300000; //ms
        private List<ConvertTool> converterTools;
        private string imageMagickPath;
        private float brukerCutoff = 500.0f;
        private string licenseKey = "";
        private bool isRestore = false;
        private ActionType actionType = ActionType.ALL;
        private string restoreFile = "properties.xml";

        internal int AutosaveTime
        {
            set { this.autosavetime = value; }
            get { return this.autosavetime; }
        }

        internal List<ConvertTool> ConverterTools
        {
            set { this.converterTools = value; }
            get { return this.converterTools; }
        }

        internal string ImageMagickPath
        {
            set { this.imageMagickPath  = value; }
            get { return this.imageMagickPath; }
        }

        internal string GlyfinDir
        {
            set { this.glyfinDir = value; }
            get { return this.glyfinDir; }
        }

        internal float BrukerCutoff
        {
            set { this.brukerCutoff = value; }
            get { return this.brukerCutoff; }
        }

        internal string LicenseKey
        {
            set { this.licenseKey = value; }
            get { return this.licenseKey; }
        }



        internal bool read()
        {
            // The result is false only when the per-user file was just created from the default.
            // Otherwise it is true, including in restore mode.
            bool isNew = true;
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string dir = this.glyfinDir;
            string restorefile = "properties.xml";
            string file = local + Path.DirectorySeparatorChar + dir + Path.DirectorySeparatorChar + PROPERTIES_File;
            // In restore mode the default file in the startup folder is read directly, and the
            // per-user file is not touched.
            if (isRestore == true)
            {
                file = Application.StartupPath + Path.DirectorySeparatorChar + restorefile;
            }
            else if (!File.Exists(file))
            {
                string org = Application.StartupPath + Path.DirectorySeparatorChar + restorefile;
                if (!Directory.Exists(local + Path.DirectorySeparatorChar + dir)) Directory.CreateDirectory(local + Path.DirectorySeparatorChar + dir);
                // File.Copy does not overwrite, which is not an issue here because this branch
                // runs only when the target file is missing.
                File.Copy(org, file);
                isNew = false;
            }
            XmlDocument doc = new XmlDocument();
            
            // FileShare.ReadWrite lets the file be opened even while another stream has it open
            // for writing.
            using (FileStream fs = new FileStream(file, FileMode.Open,FileAccess.Read, FileShare.ReadWrite))
            {
                doc.Load(fs);
            }

            XmlNodeList nlst = doc.GetElementsByTagName("properties");

            
            XmlNodeList plst = doc.GetElementsByTagName("postscript");
            XmlNodeList brukerlst = doc.GetElementsByTagName("bruker");
            XmlNodeList licenselst = doc.GetElementsByTagName("license");

            if (actionType == ActionType.ONLYTIME || actionType == ActionType.ALL) {
                
                // The first child of the first properties element carries the time attribute.
                // Math.Max clamps it, so "30000" becomes 60000 and "300000" stays 300000.
                string save_interval = nlst[0].FirstChild.Attributes["time"].InnerText;
                autosavetime = Math.Max(int.Parse(save_interval), 60000);
                imageMagickPath = plst[0].Attributes["path"].InnerText;
            }
            //=================================================== ver.1.1.0
            if (actionType == ActionType.ONLYGRID || actionType == ActionType.ALL) {
                converterTools = new List<ConvertTool>();
                // The second child node of properties holds one element per converter tool, each
                // with name, path and fileType attributes. The list is rebuilt from scratch on
                // every read.
                XmlNode pnodes = nlst[0].ChildNodes[1];
                for (int i = 0; i < pnodes.ChildNodes.Count; i++)
                {
                    XmlNode elem = pnodes.ChildNodes[i];

                    string name = elem.Attributes["name"].InnerText;
                    string path = elem.Attributes["path"].InnerText; //path属性
                    string fileType = elem.Attributes["fileType"].InnerText;

                    ConvertTool tool = new ConvertTool();
                    tool.Name = name;
                    tool.Path = path;
                    tool.FileType = fileType;

                    converterTools.Add(tool);
                }
                // The bruker and license sections are loaded only together with the tools, so
                // ONLYTIME leaves BrukerCutoff and LicenseKey untouched.
                readBruker(brukerlst);
                readLicense(licenselst);
            }
            //=================================================== ver.1.1.0
            return isNew;
        }

        /// <summary>
        /// Expects the per-user file to exist, as read creates it. It always writes to that file,
        /// even after a restore, so restore followed by apply copies the default values into the
        /// user's file.
        /// </summary>
        internal void write()
        {
            string elemName = "tool";
            string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            string dirName = this.glyfinDir;

            XmlDocument doc = new XmlDocument();
            string file = local + Path.DirectorySeparatorChar + dirName + Path.DirectorySeparatorChar + PROPERTIES_File;
            using (FileStream fs = new FileStream(file, FileMode.Open,FileAccess.Read, FileShare.ReadWrite))
            {
                doc.Load(fs);
            }

            XmlNodeList nlst = doc.GetElementsByTagName("properties");

            XmlNodeList plst = doc.GetElementsByTagName("postscript");
            XmlNodeList brukerlst = doc.GetElementsByTagName("bruker");
            XmlNodeList licenselst = doc.GetElementsByTagName("license");

            if (actionType == ActionType.ONLYTIME || actionType == ActionType.ALL) {
                
                // autosavetime is written as it is. A value set below 60000 is therefore stored,
                // but raised again on the next read.
                nlst[0].FirstChild.Attributes["time"].InnerText = this.autosavetime.ToString();
                plst[0].Attributes["path"].InnerText = this.imageMagickPath;
            }
            //=================================================== ver.1.1.0
            if (actionType == ActionType.ONLYGRID || actionType == ActionType.ALL) {
                XmlNode elem = nlst[0].ChildNodes[1];
                // RemoveAll clears the container's attributes as well as its child nodes. The
                // current converterTools list is then appended as tool elements.
                elem.RemoveAll();

                for (int i = 0; i < converterTools.Count; i++)
                {
                    ConvertTool tool = converterTools[i];
                    XmlElement node = doc.CreateElement(elemName);
                    node.SetAttribute("name", tool.Name);
                    node.SetAttribute("path", tool.Path);
                    node.SetAttribute("fileType", tool.FileType);
                    elem.AppendChild(node);
                }
                writeBruker(brukerlst);
                writeLicense(licenselst);
            }
            //=================================================== ver.1.1.0
            
            using (FileStream writeStream = new FileStream(file, FileMode.Open, FileAccess.Write))
            {
                // The stream is opened without truncation, so SetLength(0) is needed to drop old
                // content. Without it, a shorter document would leave trailing bytes from the
                // previous save.
                writeStream.SetLength(0);
                writeStream.Seek(0, System.IO.SeekOrigin.Begin);
                doc.Save(writeStream);
                writeStream.Flush();
            }
            
        }

        /// <summary>
        /// actionType keeps the passed value after this returns, and later write calls use it.
        /// isRestore is cleared so that later reads use the per-user file again.
        /// </summary>
        internal void restore(ActionType type)
        {
            this.actionType = type;
            this.isRestore = true;
            this.read();
            this.isRestore = false;
        }

        /// <summary>
        /// Besides writing, this sets the section selection that any later read or write also
        /// follows.
        /// </summary>
        internal void apply(ActionType type)
        {
            this.actionType = type;
            write();
        }



        private void readBruker(XmlNodeList nodeList)
        {
            string cutoff = nodeList[0].Attributes["cutoff"].InnerText;
            // float.Parse here and ToString in writeBruker both use the current culture.
            this.BrukerCutoff = float.Parse(cutoff);
        }

        private void writeBruker(XmlNodeList nodeList)
        {
            nodeList[0].Attributes["cutoff"].InnerText = this.BrukerCutoff.ToString();
        }

        private void readLicense(XmlNodeList nodeList)
        {
            this.LicenseKey = nodeList[0].Attributes["key"].InnerText;
        }

        private void writeLicense(XmlNodeList nodeList)
        {
            nodeList[0].Attributes["key"].InnerText = this.LicenseKey;
        }
    }
}
