/*
 * Code-behind for a FreshMvvm page with build-compiled XAML; it only loads that markup.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZonaClassificazioneListPage : FreshBaseContentPage
    {
        public ZonaClassificazioneListPage()
        {
            // Creates the XAML-declared controls, which are unavailable until this runs.
            InitializeComponent();
        }
    }
}
