/*
 * Code-behind for a FreshMvvm content page whose XAML is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FreshMvvm;



namespace RenteTix.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ParetePage : FreshBaseContentPage
	{
		public ParetePage()
		{
			// Builds the controls declared in the XAML.
			InitializeComponent();
		}
	}
}
