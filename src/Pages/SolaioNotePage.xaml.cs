/*
 * Code-behind for a compiled XAML page derived from FreshMvvm's base content page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolaioNotePage : FreshBaseContentPage
    {
        public SolaioNotePage()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
