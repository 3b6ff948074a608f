/*
 * A FreshMvvm content page whose XAML is compiled ahead of time.
 */
using FreshMvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ElementoNotePage : FreshBaseContentPage
	{
		public ElementoNotePage ()
		{
			// Builds the controls declared in the page's XAML.
			InitializeComponent ();
		}
	}
}
