/*
 * Code-behind for a compiled XAML page on FreshMvvm's base page; its constructor only loads the
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EmissionePage : FreshBaseContentPage
	{
		public EmissionePage ()
		{
			InitializeComponent ();
		}
	}
}
