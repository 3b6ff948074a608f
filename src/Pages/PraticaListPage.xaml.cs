/*
 * Code-behind for a FreshMvvm content page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PraticaListPage : FreshBaseContentPage
    {
        public PraticaListPage()
        {
            // Builds the controls declared in XAML, which are null until this runs.
            InitializeComponent();
        }
    }
}
