// Plain stand-ins for the built-in display modules (text scale, colour, split screen), which
// drive the display itself. Each is a page with a blank view whose settings save as a plain
// ConfigData.
using System.Globalization;
using System.Windows.Controls;
using JalraLix.ViewModel;
using Solvimex.Utility.Configuration;

namespace Solvimex.Display
{
    public abstract class DisplayModuleItemViewModel : ItemViewModelBase
    {
        protected DisplayModuleItemViewModel(string name, string caption, ApplyStage requireStage)
        {
            Name = name;
            NameSpace = GetType().Namespace.Replace(".ViewModel", "");
            Caption = caption;
            IsSupprotedBySystem = true;
            RequireStage = requireStage;
        }

        /// <summary>
        /// The view is made here, not in the constructor, so the pages can be listed without WPF.
        /// </summary>
        public override void InitializeComponent()
        {
            if (ContentObject == null)
            {
                ContentObject = new Grid();
            }
        }

        public override void ChangeCulture(CultureInfo ci) { }
        public override ConfigData GetConfigData() { return new ConfigData(); }
        public override string GetResourceUri() { return string.Empty; }
        protected override void DoCancel() { }
        protected override bool canDoCancel() { return true; }
        protected override void DoCommit() { }
        protected override bool canDoCommit() { return true; }
        protected override void DoDefault() { }
        protected override bool canDoDefault() { return false; }
        protected override void DoHelp() { }
        protected override bool canDoHelp() { return false; }
    }
}

namespace Solvimex.Display.TextScale.ViewModel
{
    public class TextScaleItemViewModel : Solvimex.Display.DisplayModuleItemViewModel
    {
        public static TextScaleItemViewModel Instance { get; } = new TextScaleItemViewModel();

        private TextScaleItemViewModel() : base("TextScale", "Text scale", ApplyStage.LOGOFF) { }
    }
}

namespace Solvimex.Display.Color.ViewModel
{
    public class GammaCorrectionItemViewModel : Solvimex.Display.DisplayModuleItemViewModel
    {
        public static GammaCorrectionItemViewModel Instance { get; } = new GammaCorrectionItemViewModel();

        private GammaCorrectionItemViewModel() : base("Color", "Color", default(ApplyStage)) { }
    }
}

namespace Solvimex.Display.SplitScreen.ViewModel
{
    public class SplitScreenInstallItemViewModel : Solvimex.Display.DisplayModuleItemViewModel
    {
        public static SplitScreenInstallItemViewModel Instance { get; } = new SplitScreenInstallItemViewModel();

        private SplitScreenInstallItemViewModel() : base("SplitScreenInstaller", "Split screen installer", default(ApplyStage)) { }
    }

    public class SplitScreenSettingsItemViewModel : Solvimex.Display.DisplayModuleItemViewModel
    {
        public static SplitScreenSettingsItemViewModel Instance { get; } = new SplitScreenSettingsItemViewModel();

        private SplitScreenSettingsItemViewModel() : base("SplitScreen", "Split screen", default(ApplyStage)) { }
    }
}
