using System;
using System.Windows.Input;

namespace JalraLix.ViewModel
{
	/// <summary>
	/// Command built from an action and its enabled check. Bound buttons re-query it whenever WPF
	/// suggests a requery.
	/// </summary>
	public class DelegateCommand : ICommand
	{
		private readonly Action _execute;
		private readonly Func<bool> _canExecute;

		public DelegateCommand( Action execute, Func<bool> canExecute )
		{
			this._execute = execute;
			this._canExecute = canExecute;
		}

		public event EventHandler CanExecuteChanged
		{
			add { CommandManager.RequerySuggested += value; }
			remove { CommandManager.RequerySuggested -= value; }
		}

		public bool CanExecute()
		{
			return this._canExecute();
		}

		public void Execute()
		{
			this._execute();
		}

		bool ICommand.CanExecute( object parameter )
		{
			return this.CanExecute();
		}

		void ICommand.Execute( object parameter )
		{
			this.Execute();
		}
	}
}
