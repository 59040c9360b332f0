using System.ComponentModel;

namespace JalraLix.ViewModel
{
	/// <summary>
	/// Base of the view models: raises PropertyChanged for the names it is given.
	/// </summary>
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged( params string[] names )
		{
			foreach( string name in names )
			{
				this.PropertyChanged?.Invoke( this, new PropertyChangedEventArgs( name ) );
			}
		}
	}
}
