/*
 * Code-behind for a FreshMvvm content page whose XAML layout is compiled at build time.
 */
namespace RenteTix.Pages {
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class EmissioneTerminaleErogazioneListPage : global::FreshMvvm.FreshBaseContentPage {
		public EmissioneTerminaleErogazioneListPage ()
		{
			// Builds the XAML-declared controls; named elements stay null until this runs.
			this.InitializeComponent ();
		}
	}
}
