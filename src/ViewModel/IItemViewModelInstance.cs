namespace JalraLix.ViewModel
{
	/// <summary>
	/// Implemented by the page plug-ins in the plugins folder; Instance gives the plug-in's page.
	/// </summary>
	public interface IItemViewModelInstance
	{
		IItemViewModel Instance { get; }
	}
}
