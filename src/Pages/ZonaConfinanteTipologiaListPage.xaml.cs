/*
 * Code-behind for a XAML page, compiled at build time, on FreshMvvm's base page.
 */
using FreshMvvm;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ZonaConfinanteTipologiaListPage : FreshBaseContentPage
	{
		public ZonaConfinanteTipologiaListPage()
		{
			// Builds the page from its XAML; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
