/*
 * Acts as a hub for one Pratica. Each of its three commands pushes the editor for one section and
 * passes on the same Pratica instance received in Init.
 */
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenteTix.PageModels
{
    /// <summary>
    /// The sections of one pratica; Init expects that Pratica.
    /// </summary>
    public class ProgettoPageModel : FreshBasePageModel
    {
        private Pratica _pratica;

        public override void Init(object initData)
        {
            // The as-cast yields null for any other object, and the commands then pass that null
            // on to the section pages.
            _pratica = initData as Pratica;
            base.Init(initData);
        }

        public ICommand EditDatiGeneraliCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<DatiGeneraliPageModel>(_pratica, false, true);
                });
            }
        }

        public ICommand EditZoneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<ZonaListPageModel>(_pratica, false, true);
                });
            }
        }

        public ICommand EditZoneConfinantiCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // ZonaConfinanteListPageModel keeps this bare Pratica from its Init and loads
                    // the neighbouring zones by its Id.
                    await CoreMethods.PushPageModel<ZonaConfinanteListPageModel>(_pratica, false, true);
                });
            }
        }
    }
}
