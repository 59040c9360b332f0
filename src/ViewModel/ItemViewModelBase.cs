using System;
using System.Globalization;
using Solvimex.Utility.Configuration;

namespace JalraLix.ViewModel
{
	/// <summary>
	/// Base of the pages. Each command is built once from its action and enabled check.
	/// </summary>
	public abstract class ItemViewModelBase : ViewModelBase, IItemViewModel
	{
		public string Name { get; protected set; }
		public string NameSpace { get; protected set; }
		public string Caption { get; protected set; }
		public bool IsSupprotedBySystem { get; protected set; }
		public int ID { get; set; }
		public object ContentObject { get; protected set; }
		public ApplyStage CommitedStage { get; protected set; }
		public ApplyStage RequireStage { get; protected set; }

		private DelegateCommand _cancelCommand;
		public DelegateCommand CancelCommand
		{
			get { return this._cancelCommand ??= new DelegateCommand( new Action( this.DoCancel ), new Func<bool>( this.canDoCancel ) ); }
		}

		private DelegateCommand _commitCommand;
		public DelegateCommand CommitCommand
		{
			get { return this._commitCommand ??= new DelegateCommand( new Action( this.DoCommit ), new Func<bool>( this.canDoCommit ) ); }
		}

		private DelegateCommand _defaultCommand;
		public DelegateCommand DefaultCommand
		{
			get { return this._defaultCommand ??= new DelegateCommand( new Action( this.DoDefault ), new Func<bool>( this.canDoDefault ) ); }
		}

		private DelegateCommand _helpCommand;
		public DelegateCommand HelpCommand
		{
			get { return this._helpCommand ??= new DelegateCommand( new Action( this.DoHelp ), new Func<bool>( this.canDoHelp ) ); }
		}

		public abstract void InitializeComponent();
		public abstract void ChangeCulture( CultureInfo ci );
		public abstract ConfigData GetConfigData();
		public abstract string GetResourceUri();

		protected abstract void DoCancel();
		protected abstract bool canDoCancel();
		protected abstract void DoCommit();
		protected abstract bool canDoCommit();
		protected abstract void DoDefault();
		protected abstract bool canDoDefault();
		protected abstract void DoHelp();
		protected abstract bool canDoHelp();
	}
}
