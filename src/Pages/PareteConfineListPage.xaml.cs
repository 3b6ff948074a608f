/*
 * Tabbed page whose tabs are declared in XAML compiled at build time.
 */
using RenteTix.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PareteConfineListPage : TabbedPage
	{
		public PareteConfineListPage()
		{			
			// Builds the XAML-declared tabs, so they exist only after this call.
			InitializeComponent ();
		}
	}
}
