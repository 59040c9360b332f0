using System.Linq;
using JalraLix.Model;
using Microsoft.Win32;
using Solvimex.Utility.BaseType;
using Solvimex.Utility.Configuration;
using Solvimex.Utility.Misc;
using Xunit;

namespace JalraLix.Tests
{
    public class ModelTests
    {
        private const string SettingsKey = @"Software\Solvimex\DisplayUtility\Settings";

        [Fact]
        public void PageListFollowsDisabledAndOrderKeysAndTakesPluginsWithoutClash()
        {
            TestPluginFolder.Install("plugins");
            using (RegistryKey disabled = Registry.LocalMachine.CreateSubKey(SettingsKey + @"\Disabled"))
            {
                disabled.SetValue("Color", 1);
                disabled.SetValue("Solvimex.Display.SplitScreen.SplitScreenInstaller", 1);
            }
            using (RegistryKey order = Registry.LocalMachine.CreateSubKey(SettingsKey + @"\Order"))
            using (RegistryKey second = order.CreateSubKey("1"))
            {
                order.SetValue("1", "SplitScreen");
                second.SetValue("1", "TestPage");
            }
            try
            {
                ItemManagerModel model = ItemManagerModel.Instance;

                Assert.Equal(2, model.ItemDepth);
                Assert.Equal(new[] { "SplitScreen" }, model[0].Select(item => item.Name));
                Assert.Equal(new[] { "TestPage", "TextScale" }, model[1].Select(item => item.Name));
                Assert.Equal("Solvimex.Display.TextScale", model[1][1].NameSpace);
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(SettingsKey + @"\Disabled", false);
                Registry.LocalMachine.DeleteSubKeyTree(SettingsKey + @"\Order", false);
            }
        }

        [Fact]
        public void SettingIsSavedWithItsStageAndRemovedByNull()
        {
            const string key = "Solvimex.Display.TextScale.TextScale";
            DspConfModel model = DspConfModel.Instance;

            model.UpdateSetting(key, new ConfigData(), ApplyStage.LOGOFF);
            model.CommitSettings();
            ConfigDataContainer saved = XMLSerializable<ConfigDataContainer>.LoadFromXMLFile(ProfileClass.ProfileFullFileName);
            Assert.Equal(ApplyStage.LOGOFF, saved.Configs[key].AppliedStage);

            model.UpdateSetting(key, null, ApplyStage.LOGOFF);
            model.CommitSettings();
            saved = XMLSerializable<ConfigDataContainer>.LoadFromXMLFile(ProfileClass.ProfileFullFileName);
            Assert.False(saved.Configs.ContainsKey(key));
        }

        [Fact]
        public void NotificationIsFoundByNameSpaceAndName()
        {
            TestPluginFolder.Install("notifyplugins");
            NotifactionItemManagerModel manager = new NotifactionItemManagerModel();

            Assert.Equal("TestNotice", manager.GetModel("JalraLix.Tests.TestNotice").Name);
            Assert.Null(manager.GetModel("JalraLix.Tests.Unknown"));
        }
    }
}
