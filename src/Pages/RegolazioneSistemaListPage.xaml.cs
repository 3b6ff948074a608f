/*
 * Code-behind for a page whose layout comes from compiled XAML and whose base is FreshMvvm's
 * content page.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegolazioneSistemaListPage : FreshBaseContentPage
    {
        public RegolazioneSistemaListPage()
        {
            // Builds the controls declared in the XAML; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
