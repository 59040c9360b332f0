/*
 * Singleton view model for the main settings window. Its constructor copies level 0 of
 * ItemManagerModel into the main list and level 1 into the "other" list. It then merges each
 * page's resource dictionary, applies the culture, initializes each page, and selects the launch
 * page. Three selection fields stay in step: at most one of Main and Other is non-null, and All
 * mirrors whichever was last chosen. SelectedValue feeds ContentObject and the window commands. OK
 * and Apply commit only the selected page to DspConfModel and may prompt for logoff. Cancel and
 * the application Exit event share an _isexited guard, so the per-page cancel pass runs once.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows;

using JalraLix.Model;
using JalraLix.Properties;
using Solvimex.Utility.Configuration;
using Solvimex.Utility.Misc;
using JalraLix.View;

namespace JalraLix.ViewModel
{
	public class MainWindowViewModel : ViewModelBase
	{
		private IItemViewModel _selectedvalueInMain;
		private IItemViewModel _selectedvalueInOther;
		private IItemViewModel _selectedvalueInAll;
		private bool _isshowothersettings;
		private bool _isopendothersettings;
		private bool _islandscapemode = true;
        private bool _isExistMultiItems = true;
        private string _nameOfTopItems = string.Empty;

		/// <summary>
		/// Getting this has a side effect. It looks for a public IsShowDefaultButton property on
		/// the selected page through reflection and copies that value into IsShowDefaultButton. A
		/// missing property, or a value that is not a bool, gives true. For example, a page whose
		/// property returns false hides the Default button whenever its content is shown. With no
		/// selection it returns null and leaves the flag untouched.
		/// </summary>
		public object ContentObject
		{
			get
			{
				if( this.SelectedValue != null )
				{
					Type type = this.SelectedValue.GetType();
					PropertyInfo info = type.GetProperty( "IsShowDefaultButton" );
					if( info != null )
					{
						bool? val = info.GetValue( this.SelectedValue ) as bool?;
						if( val.HasValue )
						{
							this.IsShowDefaultButton = val.Value;
						}
						else
						{
							this.IsShowDefaultButton = true;
						}
					}
					else
					{
						this.IsShowDefaultButton = true;
					}

					this.OnPropertyChanged( "IsShowDefaultButton" );
					return this.SelectedValue.ContentObject;
				}
				else
					return null;
			}
		}

		public bool IsShowDefaultButton
		{
			get; set;
		}

		public ObservableCollection<IItemViewModel> AllViewModelItems
		{
			get;
			set;
		}

		public ObservableCollection<IItemViewModel> MainViewModelItems
		{
			get;
			set;
		}

		public ObservableCollection<IItemViewModel> OtherViewModelItems
		{
			get;
			set;
		}

		/// <summary>
		/// Main takes priority over Other. The setters below clear the opposite field, so normally
		/// only one of the two is set.
		/// </summary>
		public IItemViewModel SelectedValue
		{
			get
			{
				if( this.SelectedValueInMain != null )
					return this.SelectedValueInMain;
				else if( this.SelectedValueInOther != null )
					return this.SelectedValueInOther;
				else
					return null;
			}
		}

		public IItemViewModel SelectedValueInMain
		{
			get
			{
				return this._selectedvalueInMain;
			}
			set
			{
				// The Other selection is cleared through its field, not its setter, so choosing a
				// main page does not touch IsOpendOtherSettings. All four names are raised
				// together so that both list selections and the shown content refresh.
				if( this._selectedvalueInMain != value )
				{
					this._selectedvalueInMain = value;
					this._selectedvalueInOther = null;
					this._selectedvalueInAll = value;

					this.OnPropertyChanged( "SelectedValueInAll", "SelectedValueInMain", "SelectedValueInOther", "ContentObject" );
				}
			}
		}

		public IItemViewModel SelectedValueInOther
		{
			get
			{
				return this._selectedvalueInOther;
			}
			set
			{
				if( this._selectedvalueInOther != value )
				{
					this._selectedvalueInOther = value;
					this._selectedvalueInMain = null;
					this._selectedvalueInAll = value;
					// Choosing any "other" page forces the other-settings flag on, so it stays
					// true even after a main page is chosen later.
					this.IsOpendOtherSettings = true;

					this.OnPropertyChanged( "SelectedValueInAll", "SelectedValueInMain", "SelectedValueInOther", "ContentObject" );
				}
			}
		}

		public IItemViewModel SelectedValueInAll
		{
			get
			{
				return this._selectedvalueInAll;
			}
			set
			{
				if( this._selectedvalueInAll != value )
				{
					// A value found in neither list, such as null, leaves the Main and Other
					// fields as they were and changes only this field. In that case SelectedValue
					// and the shown content do not change.
					if( this.MainViewModelItems.Contains( value ) )
					{
						this._selectedvalueInMain = value;
						this._selectedvalueInOther = null;
					}
					else if( this.OtherViewModelItems.Contains( value ) )
					{
						this._selectedvalueInMain = null;
						this._selectedvalueInOther = value;
						this.IsOpendOtherSettings = true;
					}
					this._selectedvalueInAll = value;

					this.OnPropertyChanged( "SelectedValueInAll", "SelectedValueInMain", "SelectedValueInOther", "ContentObject" );
				}
			}
		}

		public bool IsShowOtherSettings
		{
			get
			{
				return this._isshowothersettings;
			}
			set
			{
				if( this._isshowothersettings != value )
				{
					this._isshowothersettings = value;
					this.OnPropertyChanged( "IsShowOtherSettings" );
				}
			}
		}

		public bool IsOpendOtherSettings
		{
			get
			{
				return this._isopendothersettings;
			}
			set
			{
				if( this._isopendothersettings != value )
				{
					this._isopendothersettings = value;
					this.OnPropertyChanged( "IsOpendOtherSettings" );
				}
			}
		}

		public bool IsLandscapeMode
		{
			get
			{
				return this._islandscapemode;
			}
			set
			{
				if( this._islandscapemode != value )
				{
					this._islandscapemode = value;
					this.OnPropertyChanged( "IsLandscapeMode" );
				}
			}
		}

        public bool IsExistMultiItems
        {
            get
            {
                return this._isExistMultiItems;
            }
            set
            {
                if (this._isExistMultiItems != value)
                {
                    this._isExistMultiItems = value;
                    this.OnPropertyChanged("IsExistMultiItems");
                }
            }
        }

        public string NameOfTopItems
        {
            get
            {
                return this._nameOfTopItems;
            }
            set
            {
                if (this._nameOfTopItems != value)
                {
                    this._nameOfTopItems = value;
                    this.OnPropertyChanged("NameOfTopItems");
                }
            }
        }

		/// <summary>
		/// Walks every level of ItemManagerModel, not only the two levels listed here. On each page
		/// it calls a public method named SetScaleValue that takes two doubles, if one exists. A
		/// failure on one page, including an overloaded name that reflection cannot resolve, is
		/// logged and the loop moves on to the next page.
		/// </summary>
		public void SetMainScale( double scaleX, double scaleY )
		{
			for( int i = 0; i < this._itemmanagermodel.ItemDepth; ++i )
			{
				foreach( IItemViewModel vm in this._itemmanagermodel[i] )
				{
					try
					{
						Type t = vm.GetType();
						MethodInfo mi = t.GetMethod( "SetScaleValue" );
						if( mi != null )
							mi.Invoke( vm, new object[] { scaleX, scaleY } );
					}
					catch( Exception e )
					{
						LogHelper.Write( e.Message );
					}
				}
			}
		}

		void Current_Exit( object sender, ExitEventArgs e )
		{
			// Cancel sets _isexited before calling Shutdown, and Shutdown raises Exit. Without
			// this check, the cancel pass would run a second time.
			if( !this._isexited )
				this.ExitCommand();
			this._isexited = true;
		}

		public static MainWindowViewModel Instance
		{
			get
			{
				return MainWindowViewModel._instance;
			}	
		}

		/// <summary>
		/// Runs when the static _instance is initialized. It reads Application.Current, so this
		/// type must first be used while an Application object exists.
		/// </summary>
		private MainWindowViewModel()
		{
			this._model = DspConfModel.Instance;
			this._itemmanagermodel = ItemManagerModel.Instance;
			this.IsShowDefaultButton = true;

			this.MainViewModelItems = new ObservableCollection<IItemViewModel>();
			this.OtherViewModelItems = new ObservableCollection<IItemViewModel>();
			this.AllViewModelItems = new ObservableCollection<IItemViewModel>();

			// Only levels 0 and 1 are listed. AllViewModelItems holds the main pages followed by
			// the other pages.
			if( this._itemmanagermodel.ItemDepth > 0 )
			{
				foreach( IItemViewModel ivi in this._itemmanagermodel[0] )
				{
					this.MainViewModelItems.Add( ivi );
					this.AllViewModelItems.Add( ivi );
				}
			}
			if( this._itemmanagermodel.ItemDepth > 1 )
			{
				foreach( IItemViewModel ivi in this._itemmanagermodel[1] )
				{
					this.OtherViewModelItems.Add( ivi );
					this.AllViewModelItems.Add( ivi );
				}
			}

			// The "culture" and "launch" application properties are optional. A missing culture
			// skips ChangeCulture, and a missing launch name selects the first main page.
			CultureInfo ci = Application.Current.Properties["culture"] as CultureInfo;

			// Add Resource and ChangeCulture
			for( int i = 0; i < MainViewModelItems.Count; ++i )
			{
				// IDs are indexes within each list, so the first main page and the first other
				// page both get ID 0.
				MainViewModelItems[i].ID = i;
				string uri = MainViewModelItems[i].GetResourceUri();
				if( !string.IsNullOrEmpty( uri ) )
				{
					Uri ur = new Uri( uri, UriKind.RelativeOrAbsolute );
					// Dictionaries are merged in list order and added to any already present. The
					// page's culture is applied before InitializeComponent builds its view.
					Application.Current.Resources.MergedDictionaries.Add( new ResourceDictionary() { Source = ur } );
				}
				if( ci != null )
					MainViewModelItems[i].ChangeCulture( ci );
				MainViewModelItems[i].InitializeComponent();
			}

			for( int i = 0; i < OtherViewModelItems.Count; ++i )
			{
				OtherViewModelItems[i].ID = i;
				string uri = OtherViewModelItems[i].GetResourceUri();
				if( !string.IsNullOrEmpty( uri ) )
				{
					Uri ur = new Uri( uri, UriKind.RelativeOrAbsolute );
					Application.Current.Resources.MergedDictionaries.Add( new ResourceDictionary() { Source = ur } );
				}
				if( ci != null )
					OtherViewModelItems[i].ChangeCulture( ci );
				OtherViewModelItems[i].InitializeComponent();
			}

			this.OnPropertyChanged( "MainViewModelItems", "OtherViewModelItems" );

			this.IsShowOtherSettings = (this.OtherViewModelItems.Count > 0);
            // Needs at least two main pages. With exactly one page, IsExistMultiItems becomes
            // false, although NameOfTopItems still takes that page's caption.
            this.IsExistMultiItems = (this.MainViewModelItems.Count > 1);
			if( this.MainViewModelItems.Count > 0 )
			{
                this.NameOfTopItems = this.MainViewModelItems[0].Caption;
			}
			string launchitemname = Application.Current.Properties["launch"] as string;
			// Selection happens after every page is initialized, so ContentObject can return a
			// page's built view.
			this.SelectItem( launchitemname );
			
			Application.Current.Exit += new ExitEventHandler( Current_Exit );
		}

		private bool _isexited = false;
		private DspConfModel _model;
		private ItemManagerModel _itemmanagermodel;

		/// <summary>
		/// Runs every page's cancel command that reports it can run, main pages first and then
		/// other pages. A page that refuses is skipped silently and does not stop the others.
		/// </summary>
		public void ExitCommand()
		{
            LogHelper.Write("Do ExitCommand");
            //Do Cancel
            if (this.MainViewModelItems != null)
            {
                foreach (IItemViewModel item in this.MainViewModelItems)
                {
                    if (item.CancelCommand.CanExecute())
                    {
                        item.CancelCommand.Execute();
                    }
                }
            }
            if (this.OtherViewModelItems != null)
            {
                foreach (IItemViewModel item in this.OtherViewModelItems)
                {
                    if (item.CancelCommand.CanExecute())
                    {
                        item.CancelCommand.Execute();
                    }
                }
            }
            LogHelper.Write("Done ExitCommand");
		}

		#region Common Methods

		/// <summary>
		/// Commits only the selected page, then saves its config under "NameSpace.Name", e.g.
		/// "Solvimex.Display.Empty". Config data and stage are read after the page commits. Returns
		/// the page's required stage, or the zero value when nothing was committed.
		/// </summary>
		private ApplyStage DoCommit()
		{
            ApplyStage ret = default(ApplyStage);
			if(( this.SelectedValue != null )
				&&( this.SelectedValue.CommitCommand.CanExecute() ))
			{
				this.SelectedValue.CommitCommand.Execute();
				string key = string.Format( "{0}.{1}", this.SelectedValue.NameSpace, this.SelectedValue.Name );
                // Config data and CommitedStage are read from the page after its commit has run.
                // Both go into DspConfModel before CommitSettings is called, and CommitSettings
                // writes the whole model.
                this._model.UpdateSetting(key, this.SelectedValue.GetConfigData(), this.SelectedValue.CommitedStage);
				this._model.CommitSettings();
                ret = this.SelectedValue.RequireStage;
			}
            return ret;
		}

		#endregion

		#region OKCommand

		private DelegateCommand _okCommand;
		public DelegateCommand OKCommand
		{
			get
			{
				if( this._okCommand == null )
				{
					this._okCommand = new DelegateCommand( new Action( this.DoOK ),
						new Func<bool>( this.canOK ) );
				}

				return this._okCommand;
			}
		}

		private bool canOK()
		{
			return true;
		}

		private void DoOK()
		{
            bool isexit;
            // The window shuts down whatever the outcome, even when no page committed or the user
            // put off the logoff.
            this.ShowMessageAndDoRequireStage(this.DoCommit(), out isexit);
			Application.Current.Shutdown();
		}

		#endregion

		#region DefaultCommand

		private DelegateCommand _defaultCommand;
		public DelegateCommand DefaultCommand
		{
			get
			{
				if( this._defaultCommand == null )
				{
					this._defaultCommand = new DelegateCommand( new Action( this.DoDefault ),
						new Func<bool>( this.canDefault ) );
				}

				return this._defaultCommand;
			}
		}

		private bool canDefault()
		{
            // Disabled when nothing is selected or when the selected page's own Default command
            // cannot run.
            return (this.SelectedValue != null) && this.SelectedValue.DefaultCommand.CanExecute();
		}

		private void DoDefault()
		{
            // The check is repeated at execution time, so a page whose state changed after the UI
            // last queried the command is not reset.
            if (this.SelectedValue.DefaultCommand.CanExecute())
            {
                this.SelectedValue.DefaultCommand.Execute();
            }
		}

		#endregion

		#region ApplyCommand
		private DelegateCommand _applyCommand;
		public DelegateCommand ApplyCommand
		{
			get
			{
				if( this._applyCommand == null )
				{
					this._applyCommand = new DelegateCommand( new Action( this.DoApply ),
						new Func<bool>( this.canApply ) );
				}

				return this._applyCommand;
			}
		}

		private bool canApply()
		{
			// Apply is enabled only while the selected page's commit command can run.
			return (this.SelectedValue != null)&&this.SelectedValue.CommitCommand.CanExecute();
		}

		private void DoApply()
		{
            bool isexit;
            this.ShowMessageAndDoRequireStage(this.DoCommit(), out isexit);

            // A logoff has already been requested when isexit is true, so the window closes.
            // Otherwise the window stays open, and the ApplyCommand change notice makes bindings
            // read the command again.
            if (isexit)
            {
                Application.Current.Shutdown();
            }
            else
            {
            this.OnPropertyChanged("ApplyCommand");
            }
		}

        private void ShowMessageAndDoRequireStage(ApplyStage stage, out bool isexit)
        {
            isexit = false;
            // ApplyStage is tested as a bit flag, so any stage that contains the LOGOFF bit
            // triggers the prompt, whatever other bits it carries.
            if( ( stage & ApplyStage.LOGOFF ) == ApplyStage.LOGOFF )
            {
                var res = (new MessageBoxWindow(
                        Resources.Warn_Logoff,
                        Resources.Button_LogoffNow,
                        Resources.Button_LogoffLater)
                    { Owner = System.Windows.Application.Current.MainWindow }).ShowDialog();
                // ShowDialog returns a nullable bool. Only an explicit true logs the user off and
                // reports isexit. False, or a dialog closed without a choice, leaves the session
                // running.
                if (res == true)
                {
                    NativeMethods.ExitWindowsEx(NativeMethods.ExitWindows.LogOff, 0);
                    isexit = true;
                }
            }
        }

		#endregion

		#region CancelCommand
		private DelegateCommand _cancelCommand;
		public DelegateCommand CancelCommand
		{
			get
			{
				if( this._cancelCommand == null )
				{
					this._cancelCommand = new DelegateCommand( new Action( this.DoCancel ),
						new Func<bool>( this.canCancel ) );
				}

				return this._cancelCommand;
			}
		}

		/// <summary>
		/// A single page refusing cancel disables the window's Cancel. With both lists empty,
		/// cancel is allowed.
		/// </summary>
		private bool canCancel()
		{
			foreach (IItemViewModel modelItem in MainViewModelItems)
			{
				if (!modelItem.CancelCommand.CanExecute())
				{
					return false;
				}
			}

			foreach (IItemViewModel modelItem in OtherViewModelItems)
			{
				if (!modelItem.CancelCommand.CanExecute())
				{
					return false;
				}
			}

			return true;
		}

		private void DoCancel()
		{
            // Uses the same guard as Current_Exit, and the flag is set before Shutdown raises the
            // Exit event.
            if (!this._isexited)
                this.ExitCommand();
            this._isexited = true;
            Application.Current.Shutdown();
		}
		#endregion

		#region HelpCommand
		private DelegateCommand _helpCommand;
		public DelegateCommand HelpCommand
		{
			get
			{
				if( this._helpCommand == null )
				{
					this._helpCommand = new DelegateCommand( new Action( this.DoHelp ),
						new Func<bool>( this.canDoHelp ) );
				}

				return this._helpCommand;
			}
		}

		private bool canDoHelp()
		{
			return (this.SelectedValue != null)&&this.SelectedValue.HelpCommand.CanExecute();
		}

		private void DoHelp()
		{
			// Runs the page's help command without a second CanExecute check, relying on canDoHelp
			// having enabled this command.
			this.SelectedValue.HelpCommand.Execute();
		}
		#endregion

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
			Process.Start( "desk.cpl" );
		}

		/// <summary>
		/// Declared after the instance fields but initialized when the type is initialized. The
		/// constructor therefore runs before any caller can read Instance.
		/// </summary>
		private static readonly MainWindowViewModel _instance = new MainWindowViewModel();
        public void SelectItem(string name)
        {
			// Empty or null names select the first main page, or nothing when the main list is
			// empty.
			if( string.IsNullOrEmpty( name ) )
			{
				if( ( this.MainViewModelItems != null )&&( this.MainViewModelItems.Count > 0 ) )
					this.SelectedValueInMain = this.MainViewModelItems[0];
			}
			else
			{
				// Matching goes in four passes: the full "NameSpace.Name" in main pages, then in
				// other pages, then the bare Name in main pages, then in other pages. The first
				// match wins. For example, with NameSpace "A" and Name "B", "A.B" matches in the
				// first pass and "B" only in the third. Pages with an empty NameSpace can match
				// only by bare Name. A name with no match leaves the current selection unchanged.
				for( int i = 0; i < this.MainViewModelItems.Count; ++i )
				{
					if( !string.IsNullOrEmpty( this.MainViewModelItems[i].NameSpace ) )
					{
						string n = string.Format( "{0}.{1}", this.MainViewModelItems[i].NameSpace, this.MainViewModelItems[i].Name );
						if( n == name )
						{
							this.SelectedValueInMain = this.MainViewModelItems[i];
							return;
						}
					}
				}
				for( int i = 0; i < this.OtherViewModelItems.Count; ++i )
				{
					if( !string.IsNullOrEmpty( this.OtherViewModelItems[i].NameSpace ) )
					{
						string n = string.Format( "{0}.{1}", this.OtherViewModelItems[i].NameSpace, this.OtherViewModelItems[i].Name );
						if( n == name )
						{
							this.SelectedValueInOther = this.OtherViewModelItems[i];
							return;
						}
					}
				}
				// 互換性のため
				for( int i = 0; i < this.MainViewModelItems.Count; ++i )
				{
					if( this.MainViewModelItems[i].Name == name )
					{
						this.SelectedValueInMain = this.MainViewModelItems[i];
						return;
					}
				}
				for( int i = 0; i < this.OtherViewModelItems.Count; ++i )
				{
					if( this.OtherViewModelItems[i].Name == name )
					{
						this.SelectedValueInOther = this.OtherViewModelItems[i];
						return;
					}
				}
			}
        }
	}
}
