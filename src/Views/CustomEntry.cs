using Xamarin.Forms;

namespace RenteTix.Views
{
    /// <summary>
    /// The entry for the numeric rows of the edit pages.
    /// </summary>
    public class CustomEntry : Entry
    {
    }
}
