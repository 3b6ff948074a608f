/*
 * A tabbed page whose tabs come entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class SolaioConfineListPage : TabbedPage
	{
		public SolaioConfineListPage ()
		{
			// Loads the tabs declared in the page's XAML.
			InitializeComponent ();
		}
	}
}
