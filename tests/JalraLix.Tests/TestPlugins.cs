using System.Globalization;
using System.IO;
using JalraLix.Model;
using JalraLix.ViewModel;
using Solvimex.Utility.Configuration;
using Solvimex.Utility.Notification;

namespace JalraLix.Tests
{
    /// <summary>
    /// The test assembly doubles as the plug-in that the code loads from its plug-in folders.
    /// </summary>
    public static class TestPluginFolder
    {
        /// <summary>
        /// Copies this assembly into the folder that the code reads: the exe's folder plus "\\" and the name.
        /// </summary>
        public static void Install(string name)
        {
            string folder = Path.Combine(Path.GetDirectoryName(typeof(ModelBase).Assembly.Location), name);
            Directory.CreateDirectory(folder);
            string assembly = typeof(TestPluginFolder).Assembly.Location;
            File.Copy(assembly, Path.Combine(folder, Path.GetFileName(assembly)), true);
        }
    }

    public class TestPagePlugin : IItemViewModelInstance
    {
        public IItemViewModel Instance => new TestPage("TestPage");
    }

    /// <summary>
    /// A page with a built-in page's bare name in another namespace.
    /// </summary>
    public class ClashingPagePlugin : IItemViewModelInstance
    {
        public IItemViewModel Instance => new TestPage("TextScale");
    }

    public class TestPage : ItemViewModelBase
    {
        public TestPage(string name)
        {
            Name = name;
            NameSpace = "JalraLix.Tests";
            IsSupprotedBySystem = true;
        }

        public override void InitializeComponent() { }
        public override void ChangeCulture(CultureInfo ci) { }
        public override ConfigData GetConfigData() => null;
        public override string GetResourceUri() => string.Empty;
        protected override void DoCancel() { }
        protected override bool canDoCancel() => true;
        protected override void DoCommit() { }
        protected override bool canDoCommit() => false;
        protected override void DoDefault() { }
        protected override bool canDoDefault() => false;
        protected override void DoHelp() { }
        protected override bool canDoHelp() => false;
    }

    public class TestNotice : INotificationModel
    {
        public string NameSpace => "JalraLix.Tests";
        public string Name => "TestNotice";
        public void ChangeCulture(CultureInfo ci) { }
        public bool Initalize(string[] args) => true;
    }
}
