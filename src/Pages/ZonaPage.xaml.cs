/*
 * Code-behind for a FreshMvvm content page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class ZonaPage : FreshMvvm.FreshBaseContentPage
	{
		public ZonaPage ()
		{
			// Builds the controls declared in the XAML, so it must run before they are used.
			InitializeComponent ();
		}
	}
}
