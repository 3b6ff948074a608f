/*
 * Code-behind for a compiled XAML page whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ZonaConfinantePage
	{
		public ZonaConfinantePage()
		{
			InitializeComponent();
		}
	}
}
