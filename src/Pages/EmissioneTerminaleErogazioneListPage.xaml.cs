namespace RenteTix.Pages {
	using RenteTix.Dto;
	using RenteTix.Services;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	[XamlCompilation (XamlCompilationOptions.Compile)]
	[XamlFilePath ("Pages/EmissioneTerminaleErogazioneListPage.xaml")]
	public partial class EmissioneTerminaleErogazioneListPage : global::FreshMvvm.FreshBaseContentPage {
		public EmissioneTerminaleErogazioneListPage ()
		{
			// Builds the XAML list and header; their bindings resolve only once a BindingContext
			// is set.
			this.InitializeComponent ();
		}
	}
}
