/*
 * FreshMvvm content page code-behind; its constructor only builds the view from XAML compiled at
 * build time.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CTMaterialePavimentiListPage : FreshBaseContentPage
    {
        public CTMaterialePavimentiListPage()
        {
            InitializeComponent();
        }
    }
}
