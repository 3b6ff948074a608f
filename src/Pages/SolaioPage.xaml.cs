/*
 * XAML page code-behind whose constructor only loads its markup.
 */
using Xamarin.Forms;

namespace RenteTix.Pages
{
    public partial class SolaioPage : FreshMvvm.FreshBaseContentPage
    {
        public SolaioPage()
        {
            // Named XAML elements exist only after this call.
            InitializeComponent();
        }
    }
}
