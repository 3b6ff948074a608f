/*
 * Code-behind for a FreshMvvm page; its constructor just loads the compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RegolazionePage : FreshBaseContentPage
	{
		public RegolazionePage()
		{
			InitializeComponent ();
		}
	}
}
