using Xamarin.Forms;

namespace RenteTix.Views
{
    /// <summary>
    /// The description entry in the coloured header of the edit pages.
    /// </summary>
    public class DescrizioneEntry : Entry
    {
    }
}
