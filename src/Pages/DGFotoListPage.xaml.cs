/*
 * Code-behind for a FreshMvvm content page whose XAML is compiled at build time.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class DGFotoListPage : FreshBaseContentPage
    {
        public DGFotoListPage()
        {
			// Builds the controls declared in the page's XAML; without this call the page shows
			// nothing.
			InitializeComponent();
        }
	}
}
