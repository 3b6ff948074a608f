/*
 * Lists the zones stored for one pratica and opens ZonaPageModel to add or edit them, and deletes
 * a zone after the user confirms. Every time the page appears, LoadZone refills Zone from the
 * repository using the pratica kept by Init, so edits made on the zone page show on return.
 * Tapping a row sets SelectedZona, whose setter runs EditZonaCommand, while InsertZonaCommand
 * sends a null zone instead. EmptyView is recomputed after each load and each removal.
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
    /// Lists the zones of one pratica; Init expects that Pratica as its data.
    /// </summary>
    public class ZonaListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Zona _selectedZona;
        private Pratica _pratica;
        private bool _emptyView;

        public ZonaListPageModel()
        {
            Zone = new ObservableCollection<Zona>();
            DeleteZonaCommand = new Command<Zona>(DeleteZona);
        }

        public ObservableCollection<Zona> Zone { get; private set; }

        public ICommand DeleteZonaCommand { get; set; }

        public Zona SelectedZona
        {
            get
            {
                return _selectedZona;
            }
            set
            {
                _selectedZona = value;
                if (value != null)
                {
                    EditZonaCommand.Execute(value);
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
                RaisePropertyChanged("EmptyView");
            }
        }

        public override void Init(object initData)
        {
            _pratica = initData as Pratica;
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            LoadZone();
            base.ViewIsAppearing(sender, e);
        }

        private void LoadZone()
        {
            // Cleared first, because LoadZone runs on every appearance and would otherwise list
            // each zone again.
            Zone.Clear();
            // Blocks until the query ends; _pratica must already come from Init, since its Id
            // picks the zones.
            Task<List<Zona>> t = _repository.GetAllZona(_pratica.Id);
            t.Wait();

            foreach (var zona in t.Result)
            {
                Zone.Add(zona);
            }
            // The field is set directly and the change raised by name; a pratica with no zones
            // gives Count 0 and EmptyView true.
            _emptyView = Zone.Count == 0;
            RaisePropertyChanged("EmptyView");
        }

        public ICommand InsertZonaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A null zone tells ZonaPageModel to create a new Zona.
                    object[] zonaData = { _pratica, null };
                    await CoreMethods.PushPageModel<ZonaPageModel>(zonaData, false, true);
                });
            }
        }

        public ICommand EditZonaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The Execute argument is ignored: the zone comes from _selectedZona, which
                    // the SelectedZona setter stores just before it runs this command.
                    object[] zonaData = { _pratica, _selectedZona };
                    await CoreMethods.PushPageModel<ZonaPageModel>(zonaData, false, true);
                });
            }
        }

        private async void DeleteZona(Zona _zona)
        {
            if (await CoreMethods.DisplayAlert("Eliminazione", "Vuoi eliminare la zona '" + _zona.Descrizione + "'?", "Ok", "Annulla"))
            {
                Task<int> t = _repository.DeleteZona(_zona);
                t.Wait();
                // Only a positive count of deleted records removes the row; 0 keeps it and shows
                // the error alert.
                if (t.Result > 0)
                {
                    Zone.Remove(_zona);
                    _emptyView = Zone.Count == 0;
                    RaisePropertyChanged("EmptyView");
                }
                else
                {
                    await CoreMethods.DisplayAlert("Errore", "Errore durante l'eliminazione della zona", "Ok");
                }
            }
        }
    }
}
