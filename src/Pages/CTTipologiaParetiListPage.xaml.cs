/*
 * Builds the page from its XAML, compiled at build time; the class has no logic of its own.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CTTipologiaParetiListPage : FreshBaseContentPage
    {
        public CTTipologiaParetiListPage()
        {
            InitializeComponent();
        }
    }
}
