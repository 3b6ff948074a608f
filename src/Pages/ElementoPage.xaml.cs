/*
 * Code-behind for a FreshMvvm XAML page that only loads its markup.
 */
using FreshMvvm;
using Xamarin.Forms;

namespace RenteTix.Pages
{
    public partial class ElementoPage : FreshBaseContentPage
    {
        public ElementoPage()
        {
            // Builds the controls declared in the matching XAML file.
            InitializeComponent();
        }
    }
}
