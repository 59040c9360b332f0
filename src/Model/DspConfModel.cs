/*
 * Holds the settings container loaded from the profile XML file and writes it back to disk. The
 * singleton loads the file if it exists, falls back to an empty container when the file is missing
 * or unreadable, and then loads config plugins from the executable's folder. UpdateSetting changes
 * only the in-memory dictionary. Nothing reaches the disk until CommitSettings runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using Solvimex.Utility.BaseType;
using Solvimex.Utility.Configuration;
using Solvimex.Utility.Misc;
using Solvimex.Utility.Plugin;

namespace JalraLix.Model
{
    public class DspConfModel : ModelBase
    {
        private static readonly DspConfModel _instance;
        private ConfigDataContainer _configs;
        private ConfigPluginManager _manager;

        /// <summary>
        /// A non-null conf is stamped with the stage and then inserted or replaced under the key. A
        /// null conf removes the key, and removing a key that is absent does nothing.
        /// </summary>
        public void UpdateSetting(string key, ConfigData conf, ApplyStage commitedstage)
        {
            if (conf != null)
            {
                // Changes the caller's ConfigData object itself before storing it.
                conf.AppliedStage = commitedstage;

                if (_configs.Configs.ContainsKey(key))
                {
                    _configs.Configs[key] = conf;
                }
                else
                {
                    _configs.Configs.Add(key, conf);
                }
            }
            else
            {
                if (_configs.Configs.ContainsKey(key))
                {
                    _configs.Configs.Remove(key);
                }
            }
        }

        public void CommitSettings()
        {
            // Creates the folder first so that saving into a missing directory does not fail.
            if (!Directory.Exists(ProfileClass.ProfileFolderName))
            {
                Directory.CreateDirectory(ProfileClass.ProfileFolderName);
            }
            _configs.SaveToXMLFile(ProfileClass.ProfileFullFileName);
        }

        public static DspConfModel Instance { get { return _instance; } }
        static DspConfModel()
        {
            _instance = new DspConfModel();
        }

        private DspConfModel()
        {
            initalize();
        }

        private void initalize()
        {
            // Configファイルの読込み
            if (File.Exists(ProfileClass.ProfileFullFileName))
            {
                try
                {
                    _configs = XMLSerializable<ConfigDataContainer>.LoadFromXMLFile(ProfileClass.ProfileFullFileName);
                }
                catch (Exception )
                {
                    // A read or parse failure discards the file's contents, so the next
                    // CommitSettings overwrites the file with whatever the container holds at that
                    // point.
                    _configs = null;
                }
            }
            if (_configs == null)
            {
                _configs = new ConfigDataContainer();
            }

            _manager = new ConfigPluginManager();
            // Plugins are looked up next to the running assembly, not in the current working
            // directory.
            string folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _manager.LoadPlugins(folder);

        }
    }
}
