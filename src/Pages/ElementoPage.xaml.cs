using FreshMvvm;
using Xamarin.Forms;
using RenteTix.DataManager.Common;
using RenteTix.DataManager;
using RenteTix.Enums;

namespace RenteTix.Pages
{
    public partial class ElementoPage : FreshBaseContentPage
    {
        public ElementoPage()
        {
            // Builds the XAML controls; their bindings resolve against the BindingContext set
            // later.
            InitializeComponent();
        }
    }
}
