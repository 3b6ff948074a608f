/*
 * Code-behind for a XAML-compiled FreshMvvm page whose constructor only loads its markup.
 */
using FreshMvvm;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PareteListPage : FreshBaseContentPage
    {
        public PareteListPage()
        {
            // Named XAML element fields stay null until this runs.
            InitializeComponent();
        }
    }
}
