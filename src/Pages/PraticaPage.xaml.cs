/*
 * Page whose layout comes from compiled XAML, built on FreshMvvm's base content page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class PraticaPage : FreshMvvm.FreshBaseContentPage
	{
		public PraticaPage()
		{
			// Creates the controls declared in the XAML; they exist only after this runs.
			InitializeComponent ();
		}
	}
}
