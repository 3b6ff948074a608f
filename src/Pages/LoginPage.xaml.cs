/*
 * Code-behind for a FreshMvvm login page whose layout is defined in compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenteTix.Pages
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class LoginPage : FreshMvvm.FreshBaseContentPage
    {
        public LoginPage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
