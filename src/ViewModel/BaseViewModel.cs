/*
 * Abstract view-model base that exposes a Default command and a Save command, each created on
 * first access. Each command is wired to an abstract Do/can method pair that subclasses must
 * supply. DoCommand is a plain settable property with no wiring here.
 */
using System;
using System.Windows.Input;

namespace JalraLix.ViewModel
{
	#region BaseViewModel Class
	public abstract class BaseViewModel : ViewModelBase
	{
		private DelegateCommand _DefaultCommand;
		/// <summary>
		/// Built once and then cached, so every binding shares the same command instance bound to
		/// this object's DoDefault and canDoDefault.
		/// </summary>
		public ICommand DefaultCommand
		{
			get
			{
				if (this._DefaultCommand == null)
				{
					this._DefaultCommand = new DelegateCommand(new Action(this.DoDefault),
						new Func<bool>(this.canDoDefault));
				}

				return this._DefaultCommand;
			}
		}

		private DelegateCommand _SaveCommand;
		public ICommand SaveCommand
		{
			get
			{
				if (this._SaveCommand == null)
				{
					this._SaveCommand = new DelegateCommand(new Action(this.DoSave),
						new Func<bool>(this.canDoSave));
				}

				return this._SaveCommand;
			}
		}

		public abstract bool canDoSave();		
		public abstract void DoSave();
		public abstract bool canDoDefault();
		public abstract void DoDefault();
		public ICommand DoCommand { get; set; }
	}
	#endregion
}
