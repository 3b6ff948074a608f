/*
 * Code-behind for a FreshMvvm content page whose constructor only builds the compiled XAML layout.
 */
using RenteTix.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenteTix.Pages
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class PareteNotePage : FreshMvvm.FreshBaseContentPage
	{
		public PareteNotePage ()
		{
            InitializeComponent();
		}
    }
}
