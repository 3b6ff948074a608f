/*
 * Builds the page from its XAML, compiled at build time; the class adds no code.
 */
using FreshMvvm;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EsportaPraticaListPage : FreshBaseContentPage
    {
        public EsportaPraticaListPage()
        {
            InitializeComponent();
        }
    }
}
