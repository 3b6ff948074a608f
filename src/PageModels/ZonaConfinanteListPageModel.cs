/*
 * Shows the neighbouring zones stored for a Pratica and reloads them by pratica id each time the
 * view appears. The insert command and a selected zone both push ZonaConfinantePageModel with the
 * pratica and either null or that zone. That page saves when it disappears, so the reload on
 * return shows the result. Deletion asks for confirmation and, on success, removes the item from
 * the shown list without reloading. EmptyView is recomputed after either path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using RenteTix.Models;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Lists the neighbouring zones of one pratica; Init expects that Pratica as its data.
    /// </summary>
    public class ZonaConfinanteListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        /// <summary>
        /// Set through the list binding; EditZonaConfinanteCommand reads this field rather than its
        /// parameter.
        /// </summary>
        private ZonaConfinante _selectedZonaConfinante;
        private Pratica _pratica;
        private bool _emptyView;

        public ZonaConfinanteListPageModel()
        {
            ZoneConfinanti = new ObservableCollection<ZonaConfinante>();
            // Bound per row, receiving that row's ZonaConfinante as the parameter.
            DeleteZonaConfinanteCommand = new Command<ZonaConfinante>(DeleteZonaConfinante);
        }

        public ObservableCollection<ZonaConfinante> ZoneConfinanti { get; private set; }

        public ICommand DeleteZonaConfinanteCommand { get; set; }

        public ZonaConfinante SelectedZonaConfinante
        {
            get
            {
                return _selectedZonaConfinante;
            }
            set
            {
                _selectedZonaConfinante = value;
                if (value != null)
                {
                    // The field is assigned before the command runs, which the edit command
                    // depends on.
                    EditZonaConfinanteCommand.Execute(value);
                }
            }
        }

        public bool EmptyView
        {
            get
            {
                return _emptyView;
            }
            set
            {
                // The setter ignores its value and only raises the change event; the code assigns
                // _emptyView directly.
                RaisePropertyChanged("EmptyView");
            }
        }

        public override void Init(object initData)
        {
            // Init only stores the pratica. Loading waits for ViewIsAppearing, which needs
            // _pratica to be set by then.
            _pratica = initData as Pratica;
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // Reloading on each appearance picks up what ZonaConfinantePageModel saved while it
            // was shown.
            LoadZoneConfinanti();
            base.ViewIsAppearing(sender, e);
        }

        private void LoadZoneConfinanti()
        {
            // Clearing first keeps repeated appearances from stacking copies of the same zones.
            ZoneConfinanti.Clear();
            Task<List<ZonaConfinante>> t = _repository.GetAllZonaConfinante(_pratica.Id);
            // Blocks until the repository returns the zones for this pratica.
            t.Wait();

            foreach (var zonaConfinante in t.Result)
            {
                ZoneConfinanti.Add(zonaConfinante);
            }
            // For example, no stored zones gives a count of 0, so EmptyView becomes true and the
            // empty-state view can show.
            _emptyView = ZoneConfinanti.Count == 0;
            RaisePropertyChanged("EmptyView");
        }

        public ICommand InsertZonaConfinanteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A null zone tells ZonaConfinantePageModel to create a new ZonaConfinante.
                    object[] zonaConfinanteData = { _pratica, null };
                    await CoreMethods.PushPageModel<ZonaConfinantePageModel>(zonaConfinanteData, false, true);
                });
            }
        }

        public ICommand EditZonaConfinanteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The array order is pratica, then zone, as ZonaConfinantePageModel.Init reads
                    // it.
                    object[] zonaConfinanteData = { _pratica, _selectedZonaConfinante };
                    await CoreMethods.PushPageModel<ZonaConfinantePageModel>(zonaConfinanteData, false, true);
                });
            }
        }

        private async void DeleteZonaConfinante(ZonaConfinante _zonaConfinante)
        {
            if (await CoreMethods.DisplayAlert("Eliminazione", "Vuoi eliminare la zona confinante '" + _zonaConfinante.Descrizione + "'?", "Ok", "Annulla"))
            {
                Task<int> t = _repository.DeleteZonaConfinante(_zonaConfinante);
                t.Wait();
                // An int result above zero counts as success. The item is then dropped from the
                // shown list and EmptyView is recomputed, with no reload from the repository.
                if (t.Result > 0)
                {
                    ZoneConfinanti.Remove(_zonaConfinante);
                    _emptyView = ZoneConfinanti.Count == 0;
                    RaisePropertyChanged("EmptyView");
                }
                else
                {
                    // On failure the list is left unchanged and only this alert appears.
                    await CoreMethods.DisplayAlert("Errore", "Errore durante l'eliminazione della zona confinante", "Ok");
                }
            }
        }
    }
}
