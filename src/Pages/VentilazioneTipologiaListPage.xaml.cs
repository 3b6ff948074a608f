/*
 * Code-behind for another FreshMvvm content page; its constructor does nothing beyond building the
 * compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilazioneTipologiaListPage : FreshBaseContentPage
    {
        public VentilazioneTipologiaListPage()
        {
            InitializeComponent();
        }
    }
}
