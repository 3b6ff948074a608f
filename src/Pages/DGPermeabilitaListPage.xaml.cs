/*
 * Code-behind for a FreshMvvm page that only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DGPermeabilitaListPage : FreshBaseContentPage
    {
        public DGPermeabilitaListPage()
        {
            // Builds the controls declared in the XAML; without it the page shows nothing.
            InitializeComponent();
        }
    }
}
