/*
 * Code-behind for a FreshMvvm content page whose XAML is compiled; construction only loads that
 * layout.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ElementoTipologiaListPage : FreshBaseContentPage
	{
		public ElementoTipologiaListPage ()
		{
			// Builds the controls declared in the paired XAML, so it must run first.
			InitializeComponent ();
		}
	}
}
