/*
 * Placeholder settings page that shows an EmptyView and has no configuration of its own. Commit,
 * default and help report that they cannot run, and cancel always can but does nothing.
 * GetConfigData and GetResourceUri return nothing. The constructor fixes the page's NameSpace and
 * Name, which MainWindowViewModel combines to find and save pages. Its own OpenDispPropCommand
 * opens the Windows Display control panel item.
 */
using System;
using System.Diagnostics;
using System.Globalization;

using JalraLix.Properties;
using JalraLix.View;

using Solvimex.Utility.Configuration;

namespace JalraLix.ViewModel
{
	internal class EmptyItemViewModel : ItemViewModelBase
	{
		private bool _isinit = false;

		/// <summary>
		/// The _isinit guard makes repeated calls harmless, so the caption and view are built only
		/// once. The view takes this object as its DataContext so that its bindings, such as
		/// OpenDispPropCommand, resolve here.
		/// </summary>
		public override void InitializeComponent()
		{
			if( _isinit == false )
			{
				Caption = Resources.App_ShortName;

				EmptyView view = new EmptyView();
				view.DataContext = this;
				ContentObject = view;
                _isinit = true;
			}
		}

		public override void ChangeCulture( CultureInfo ci )
		{
		}

		/// <summary>
		/// Returns null because this page stores no settings, so a commit would pass null as its
		/// data.
		/// </summary>
		public override ConfigData GetConfigData()
		{
			return null;
		}

		public override string GetResourceUri()
		{
			return string.Empty;
		}

		protected override void DoCancel()
		{
		}
		protected override bool canDoCancel()
		{
			return true;
		}
		protected override void DoCommit()
		{

		}
		protected override bool canDoCommit()
		{
			return false;
		}
		protected override void DoDefault()
		{
		}
		protected override bool canDoDefault()
		{
			return false;
		}
		protected override void DoHelp()
		{

		}
		protected override bool canDoHelp()
		{
			return false;
		}

		private DelegateCommand _opendisppropCommand;
		public DelegateCommand OpenDispPropCommand
		{
			get
			{
				if( this._opendisppropCommand == null )
				{
					this._opendisppropCommand = new DelegateCommand( new Action( this.DoOpenDispProp ),
						new Func<bool>( this.canOpenDispProp ) );
				}

				return this._opendisppropCommand;
			}
		}
		private bool canOpenDispProp()
		{
			return true;
		}
		private void DoOpenDispProp()
		{
			// Starts desk.cpl through the shell, which opens the Windows Display control panel
			// item.
			Process.Start( "desk.cpl" );
		}

		public EmptyItemViewModel()
		{
			// SelectItem matches this page by "Solvimex.Display.Empty", or by "Empty" as a
			// fallback.
			this.Name = "Empty";
			this.NameSpace = "Solvimex.Display";
            this.IsSupprotedBySystem = true;
		}
	}
}
