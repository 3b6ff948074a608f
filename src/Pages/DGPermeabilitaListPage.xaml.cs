using RenteTix.App.Constants;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;
using RenteTix.Services.Backend.Database.Model;
using RenteTix.App.Classes;
using RenteTix.App.Converters;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DGPermeabilitaListPage : FreshBaseContentPage
    {
        public DGPermeabilitaListPage()
        {
            // Builds the list from XAML; its values, text and SelectedValue bindings resolve
            // against the BindingContext.
            InitializeComponent();
        }
    }
}
