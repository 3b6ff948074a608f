/*
 * Code-behind for a FreshMvvm content page that only loads its XAML layout and adds no logic of
 * its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FreshMvvm;
using Plugin.Settings;
using System.Xml.Serialization;
using SQLite;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;
using System.Net.Http;

namespace RenteTix.Pages
{	
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class CapacitaTermicaPage : FreshBaseContentPage
    {	
		public CapacitaTermicaPage ()
		{
			// Builds the controls declared in the page's XAML, which the XamlCompilation attribute
			// compiles ahead of time.
			InitializeComponent ();
		}
        
	}

}
