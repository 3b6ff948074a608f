/*
 * Builds the page from its XAML, compiled at build time by the attribute; no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FreshMvvm;

namespace RenteTix.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElementoNoteCaratteristicheListPage : FreshBaseContentPage
    {
        public ElementoNoteCaratteristicheListPage()
        {
            InitializeComponent();
        }
    }
}
