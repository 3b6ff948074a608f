/*
 * Code-behind for a FreshMvvm content page whose constructor only loads its compiled XAML layout.
 */
using RenteTix.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VanoPage : FreshMvvm.FreshBaseContentPage
    {
        public VanoPage()
        {

            // Named XAML elements stay null until this call creates them.
            InitializeComponent();
        }
    }
}
