/*
 * Code-behind for a placeholder user control. Its constructor only loads the control's
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace JalraLix.View
{
	/// <summary>
	/// EmptyView.xaml の相互作用ロジック
	/// </summary>
	public partial class EmptyView : UserControl
	{
		public EmptyView()
		{
			this.InitializeComponent();
		}
	}
}
