/*
 * Builds the page from its XAML, compiled at build time by the attribute; no logic of its own.
 */
using RenteTix.PageModels;
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PareteColoreListPage : FreshBaseContentPage
    {
        public PareteColoreListPage()
        {
            InitializeComponent();
        }
    }
}
