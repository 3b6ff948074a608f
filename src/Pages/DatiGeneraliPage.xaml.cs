/*
 * Code-behind for a XAML page; the constructor only builds its declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FreshMvvm;

namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DatiGeneraliPage : FreshBaseContentPage
	{
		
		public DatiGeneraliPage ()
		{
			// Named XAML elements stay null until this call runs.
			InitializeComponent ();
		}


	}
}
