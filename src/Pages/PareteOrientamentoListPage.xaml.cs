/*
 * Code-behind for a FreshMvvm content page; the constructor just loads its XAML, which the
 * attribute compiles at build time.
 */
using RenteTix.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class PareteOrientamentoListPage : FreshMvvm.FreshBaseContentPage
	{
        public PareteOrientamentoListPage()
        {
            InitializeComponent();
        }        
    }
}
