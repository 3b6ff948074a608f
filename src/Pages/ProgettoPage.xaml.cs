/*
 * Code-behind for a build-time-compiled XAML page built on FreshMvvm's base content page.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProgettoPage : FreshBaseContentPage
    {
        public ProgettoPage()
        {
            // Builds the controls declared in the XAML; they don't exist before this call.
            InitializeComponent();
        }
	}
}
