// Stand-in for the shared utility library's configuration types, written from this program's
// calls.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Solvimex.Utility.BaseType;
using Solvimex.Utility.Plugin;

namespace Solvimex.Utility.Configuration
{
    /// <summary>
    /// What a setting needs before it takes effect.
    /// </summary>
    [System.Flags]
    public enum ApplyStage
    {
        LOGOFF = 1,
    }

    /// <summary>
    /// One page's saved setting. Pages may derive their own.
    /// </summary>
    public class ConfigData
    {
        public ApplyStage AppliedStage { get; set; }
    }

    /// <summary>
    /// All saved settings by "NameSpace.Name". XML holds them as an array of entries.
    /// </summary>
    public class ConfigDataContainer : XMLSerializable<ConfigDataContainer>
    {
        public class Entry
        {
            public string Key { get; set; }
            public ConfigData Value { get; set; }
        }

        [XmlIgnore]
        public Dictionary<string, ConfigData> Configs { get; } = new Dictionary<string, ConfigData>();

        public Entry[] Entries
        {
            get { return Configs.Select(pair => new Entry { Key = pair.Key, Value = pair.Value }).ToArray(); }
            set
            {
                Configs.Clear();
                foreach (Entry entry in value)
                {
                    Configs[entry.Key] = entry.Value;
                }
            }
        }
    }

    /// <summary>
    /// Loads the ConfigData types of a folder's assemblies, so saved settings may hold them.
    /// </summary>
    public class ConfigPluginManager
    {
        public void LoadPlugins(string folder)
        {
            PluginManager<ConfigData> manager = new PluginManager<ConfigData>();
            manager.LoadPlugins(folder);
            foreach (ConfigData config in manager.Plugins.Values)
            {
                if (!ConfigDataContainer.KnownTypes.Contains(config.GetType()))
                {
                    ConfigDataContainer.KnownTypes.Add(config.GetType());
                }
            }
        }
    }
}
