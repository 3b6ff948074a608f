/*
 * Code-behind for a FreshMvvm content page whose constructor only loads its XAML-compiled layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilazionePage : FreshBaseContentPage
    {
        public VentilazionePage()
        {
            InitializeComponent();
        }
    }
}
