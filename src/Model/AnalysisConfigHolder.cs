/*
 * Loads, keeps and saves two analysis configurations: a system default read from one directory and
 * a user default kept in another under a "user_" file prefix. Each configuration is three files,
 * an identification XML and two CSV mass lists, and every read and write goes through the same
 * file-name helpers. LoadConfig must run first, after both directories are set, because the
 * restore methods copy from the loaded system default and the update path looks up colors in it.
 * Updates replace the user default in memory and then rewrite its files on disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Drawing;

using Jp.Go.Renlemex.Glyfin.Model;

namespace Jp.Go.Renlemex.Glyfin.Model
{
    class AnalysisConfigHolder
    {
        #region fields
        /// <summary>
        /// Both directories must be set before LoadConfig, because the path helpers read FullName
        /// from them.
        /// </summary>
        DirectoryInfo configDir;
        DirectoryInfo userConfigDir;

        AnalysisConfig systemDefaultConfig;
        AnalysisConfig userDefaultConfig;
        #endregion

        #region props
        internal DirectoryInfo ConfigDir
        {
            get
            {
                return configDir;
            }
            set
            {
                configDir = value;
            }
        }
        internal DirectoryInfo UserConfigDir
        {
            get
            {
                return userConfigDir;
            }
            set
            {
                userConfigDir = value;
            }
        }
        internal AnalysisConfig SystemDefaultConfig
        {
            get
            {
                return systemDefaultConfig;
            }
        }
        internal AnalysisConfig UserDefaultConfig
        {
            get
            {
                return userDefaultConfig;
            }
        }
        #endregion

        /// <summary>
        /// Reads the system default first, then reads the user default if all three user files
        /// exist; otherwise the user default is rebuilt from a copy of the system default and
        /// written out.
        /// </summary>
        internal void LoadConfig()
        {
            systemDefaultConfig = LoadConfig(this.configDir, "");

            if (ExistsUserConfig(this.userConfigDir, "user_"))
            {
                this.userDefaultConfig = LoadConfig(this.userConfigDir, "user_");
            }
            else
            {
                // This branch also runs when only some of the user files exist, so the files that
                // are present are overwritten with system values.
                RestoreUserDefaultConfig();
            }
        }

        /// <summary>
        /// Fills in missing colors and identified-peak settings before storing, so saved user files
        /// always carry them; the passed object itself becomes the user default, not a copy of it.
        /// </summary>
        internal void UpdateUserDefaultConfig(AnalysisConfig config)
        {
            setDefaultColorsToAnalysisConfig(config);

            this.userDefaultConfig = config;
            // Writing all three files means an update also rewrites the mass lists, even if only
            // identification settings changed.
            WriteConfig(userDefaultConfig, this.userConfigDir, "user_");
        }

        internal void RestoreUserDefaultConfig()
        {
            UpdateUserDefaultConfig(this.systemDefaultConfig.Copy());
        }

        /// <summary>
        /// Resets only the procedure and identified-peak settings and rewrites only the XML file;
        /// the two mass lists are left as they are.
        /// </summary>
        internal void RestoreIdentificationConfig()
        {
            this.userDefaultConfig.Procedure = this.systemDefaultConfig.Procedure.Copy();
            this.userDefaultConfig.IdentifiedPeaks = this.systemDefaultConfig.IdentifiedPeaks.Copy();
            WriteIdentificationConfig(userDefaultConfig, this.userConfigDir, "user_");
        }

        internal void RestoreMonosaccharideConfig()
        {
            userDefaultConfig.MonosaccharideTypeList = systemDefaultConfig.MonosaccharideTypeList.Copy();
            WriteMonosaccharideConfig(userDefaultConfig, this.userConfigDir, "user_");
        }

        internal void RestoreAminoAcidConfig()
        {
            userDefaultConfig.AminoAcidTypeList = systemDefaultConfig.AminoAcidTypeList.Copy();
            WriteAminoAcidConfig(userDefaultConfig, this.userConfigDir, "user_");
        }

        /// <summary>
        /// The empty prefix reads the system files, for example identification_config.xml, while
        /// "user_" reads user_identification_config.xml.
        /// </summary>
        AnalysisConfig LoadConfig(DirectoryInfo dir, String prefix)
        {
            IdentificationConfigXmlReader configXmlReader = new IdentificationConfigXmlReader();
            AnalysisConfig ret = configXmlReader.Read(GetConfigFile(dir, prefix));
            MassListReader massListReader = new MassListReader();
            ret.MonosaccharideTypeList = massListReader.Read(GetMassFile(dir, prefix));
            ret.AminoAcidTypeList = massListReader.ReadAminoAcid(GetAminoMassFile(dir, prefix));

            return ret;
        }

        void WriteConfig(AnalysisConfig config, DirectoryInfo dir, String prefix)
        {
            WriteIdentificationConfig(config, dir, prefix);
            WriteMonosaccharideConfig(config, dir, prefix);
            WriteAminoAcidConfig(config, dir, prefix);
        }

        void WriteIdentificationConfig(AnalysisConfig config, DirectoryInfo dir, String prefix)
        {
            IdentificationConfigXmlWriter configXmlWriter = new IdentificationConfigXmlWriter();
            configXmlWriter.Write(config, GetConfigFile(dir, prefix));
        }

        void WriteMonosaccharideConfig(AnalysisConfig config, DirectoryInfo dir, String prefix)
        {
            MassListWriter massListWriter = new MassListWriter();
            massListWriter.Write(config.MonosaccharideTypeList, GetMassFile(dir, prefix));
        }

        void WriteAminoAcidConfig(AnalysisConfig config, DirectoryInfo dir, String prefix)
        {
            MassListWriter massListWriter = new MassListWriter();
            massListWriter.WriteAminoAcid(config.AminoAcidTypeList, GetAminoMassFile(dir, prefix));
        }

        FileInfo GetConfigFile(DirectoryInfo dir, string prefix)
        {
            return new FileInfo(dir.FullName + "/" + prefix + "identification_config.xml");
        }

        FileInfo GetMassFile(DirectoryInfo dir, string prefix)
        {
            return new FileInfo(dir.FullName + "/" + prefix + "mass_list.csv");
        }

        FileInfo GetAminoMassFile(DirectoryInfo dir, string prefix)
        {
            return new FileInfo(dir.FullName + "/" + prefix + "amino_mass_list.csv");
        }

        /// <summary>
        /// All three files must exist; a single missing file counts as no user config.
        /// </summary>
        bool ExistsUserConfig(DirectoryInfo dir, string prefix)
        {
            return this.GetConfigFile(dir, prefix).Exists && this.GetMassFile(dir, prefix).Exists && this.GetAminoMassFile(dir, prefix).Exists;
        }

        /// <summary>
        /// Completes a config from the current default. Monosaccharide types without colors take
        /// the colors of the same-named default type, or their own default colors if no name
        /// matches. Amino acid types with an empty color take the matching default color and stay
        /// empty if none matches. A null identified-peak setting is taken from the default.
        /// </summary>
        void setDefaultColorsToAnalysisConfig(AnalysisConfig conf)
        {
            // on the first start there is no user default config yet, so the system default one is searched
            AnalysisConfig defaultConfig = userDefaultConfig ?? systemDefaultConfig;
            List<MonosaccharideType> monoTypes = conf.MonosaccharideTypeList.Types;
            foreach (MonosaccharideType monoType in monoTypes)
            {
                // colors has already been setted
                if (monoType.Colors.Count() > 0) continue;

                // try search specified monoType.Name in defaultConfig
                foreach (MonosaccharideType defaultMonoType in defaultConfig.MonosaccharideTypeList.Types)
                {
                    // Names are compared exactly and case-sensitively, and the first match wins.
                    if (defaultMonoType.Name.Equals(monoType.Name))
                    {
                        monoType.Colors = defaultMonoType.Colors;
                        break; // found
                    }
                }

                // !colors has already been setted && !specified monoType.Name is not in defaultConfig 
                if (monoType.Colors.Count == 0)
                {
                    monoType.SetDefaultColors();
                }
            }

            // do the same thing for AminoAcidType.Name
            List<AminoAcidType> aminoTypes = conf.AminoAcidTypeList.Types;
            foreach (AminoAcidType aminoType in aminoTypes)
            {
                // colors has already been setted
                if (!aminoType.Color.IsEmpty) continue;

                // try search specified aminoType.Name in defaultConfig
                foreach (AminoAcidType defaultAminoType in defaultConfig.AminoAcidTypeList.Types)
                {
                    if (defaultAminoType.Name.Equals(aminoType.Name))
                    {
                        aminoType.Color = defaultAminoType.Color;
                        break; // found
                    }
                }
            }

            // Identified-peak settings are filled in only when absent; they are never merged.
            if (null == conf.IdentifiedPeaks)
            {
                conf.IdentifiedPeaks = defaultConfig.IdentifiedPeaks;
            }
        }
    }
}
