/*
 * Builds the app's root page by resolving the main page model into a page, then wrapping it in a
 * FreshMvvm navigation container; the navigation bar colors are set on iOS only.
 */
using FreshMvvm;
using Xamarin.Forms;

namespace RenteTix
{
	public partial class App : Application
	{
		public App ()
		{
			InitializeComponent ();

			var page = FreshPageModelResolver.ResolvePageModel<PageModels.MainPageModel> ();
			page.Title = "RenteTix";


			var navigationContainer = new FreshNavigationContainer (page);
			MainPage = navigationContainer;



			// Platforms other than iOS keep the container's default bar colors.
			switch (Device.RuntimePlatform) {

			case "iOS":
				navigationContainer.BarBackgroundColor = Color.FromHex ("#F57C00");
				navigationContainer.BarTextColor = Color.White;
				break;
			}
		}

		protected override void OnStart ()
		{
		}

		protected override void OnSleep ()
		{
		}

		protected override void OnResume ()
		{
		}

	
	
	}
}
