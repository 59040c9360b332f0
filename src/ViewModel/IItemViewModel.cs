using System.Globalization;
using Solvimex.Utility.Configuration;

namespace JalraLix.ViewModel
{
	/// <summary>
	/// A settings page: shown in the lists by Caption and found by "NameSpace.Name" or Name.
	/// </summary>
	public interface IItemViewModel
	{
		string Name { get; }
		string NameSpace { get; }
		string Caption { get; }
		bool IsSupprotedBySystem { get; }
		int ID { get; set; }
		object ContentObject { get; }
		ApplyStage CommitedStage { get; }
		ApplyStage RequireStage { get; }

		DelegateCommand CancelCommand { get; }
		DelegateCommand CommitCommand { get; }
		DelegateCommand DefaultCommand { get; }
		DelegateCommand HelpCommand { get; }

		string GetResourceUri();
		void ChangeCulture( CultureInfo ci );
		void InitializeComponent();
		ConfigData GetConfigData();
	}
}
