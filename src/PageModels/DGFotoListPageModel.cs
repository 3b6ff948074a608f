/*
 * An empty page model with no state, commands or overrides.
 */
using FreshMvvm;
using Xamarin.Forms;
using RenteTix.Models;

namespace RenteTix.PageModels
{
    public class DGFotoListPageModel : FreshBasePageModel
    {

        public DGFotoListPageModel()
        {
        }

    }
}
