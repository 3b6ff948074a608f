/*
 * Binds the fields of one Zona to the edit page and writes the zone to the repository each time
 * the page disappears, provided IsValid accepts it. The bindable properties read and write that
 * Zona directly, so nothing is copied before a save. Before a child page opens, its command goes
 * through SaveValidZona, so a zone that still has no Id is created first and the child gets the
 * same Zona object. The classification picker hands the zone back through ReverseInit, and each
 * appearance rebuilds the room preview from the rooms stored under the zone's Id.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Edit page for one zone. Init expects an object array of pratica and an optional existing
    /// Zona, and a new Zona is made when none is given. A zone without a description is not saved
    /// and opens none of its pages.
    /// </summary>
    public class ZonaPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Pratica _pratica;
        /// <summary>
        /// The record every field binds to; Init always sets it, so the properties never read null
        /// once Init has run.
        /// </summary>
        private Zona _zona;

        string _previewVani;

        /// <summary>
        /// Like the other Zona properties, this reads and writes _zona itself; RaisePropertyChanged
        /// with no argument takes the property name from the caller.
        /// </summary>
        public string ZonaDescrizione
        {
            get
            {
                return _zona.Descrizione;
            }
            set
            {
                _zona.Descrizione = value;
                RaisePropertyChanged();
            }
        }

        public bool ZonaRiscaldamento
        {
            get
            {
                return _zona.Riscaldamento;
            }
            set
            {
                _zona.Riscaldamento = value;
                RaisePropertyChanged();
            }
        }

        public bool ZonaACS
        {
            get
            {
                return _zona.ACS;
            }
            set
            {
                _zona.ACS = value;
                RaisePropertyChanged();
            }
        }

        public bool ZonaRaffrescamento
        {
            get
            {
                return _zona.Raffrescamento;
            }
            set
            {
                _zona.Raffrescamento = value;
                RaisePropertyChanged();
            }
        }

        public string ZonaClassificazione
        {
            get
            {
                return _zona.Classificazione;
            }
            set
            {
                _zona.Classificazione = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// ViewIsAppearing writes the field and raises the change by name, bypassing this setter.
        /// </summary>
        public string ZonaVaniPreview
        {
            get
            {
                return _previewVani;
            }
            set
            {
                _previewVani = value;
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            _pratica = data[0] as Pratica;
            _zona = data[1] as Zona;
            // A null second element, which InsertZonaCommand of the zone list sends, makes a new
            // Zona here.
            if (_zona == null)
            {
                _zona = new Zona();
            }
            // Set for new and existing zones alike, so a saved zone carries this pratica's Id.
            _zona.PraticaId = _pratica.Id;

            base.Init(initData);
            // Each field is announced by name because the values now come from the Zona chosen
            // above.
            RaisePropertyChanged("ZonaDescrizione");
            RaisePropertyChanged("ZonaRiscaldamento");
            RaisePropertyChanged("ZonaACS");
            RaisePropertyChanged("ZonaRaffrescamento");
            RaisePropertyChanged("ZonaClassificazione");
        }

        /// <summary>
        /// The classification picker pops back the same Zona it was given.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            // Only Classificazione is taken from the returned zone, then announced so the page
            // shows the picked value.
            _zona.Classificazione = (returnedData as Zona).Classificazione;
            RaisePropertyChanged("ZonaClassificazione");
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // Rebuilt each time the page shows, so rooms added on the child pages are listed.
            _previewVani = previewVani(_zona.Id);
            RaisePropertyChanged("ZonaVaniPreview");
            base.ViewIsAppearing(sender, e);
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Runs each time the page disappears, also when a child page is pushed over it; the
            // command skips a zone that fails IsValid.
            SaveCommand.Execute(null);
        }

        /// <summary>
        /// Joins the room descriptions with ", "; none gives the placeholder text.
        /// </summary>
        private string previewVani(int? zonaId)
        {
            // Blocks until the query ends; for rooms described "Cucina" and "Bagno" the preview
            // reads "Cucina, Bagno".
            Task<List<Vano>> t = _repository.GetAllVano(zonaId);
            t.Wait();
            if (t.Result.Count == 0)
            {
                return "Nessun vano inserito";
            }
            List<string> descrizioni = new List<string>();
            foreach (var vano in t.Result)
            {
                descrizioni.Add(vano.Descrizione);
            }
            return string.Join(", ", descrizioni);
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Unlike SaveValidZona, an invalid zone gets no alert here and nothing is
                    // written.
                    if (_zona.IsValid())
                    {
                        await _repository.CreateZona(_zona);
                    }
                });
            }
        }

        /// <summary>
        /// Saves a valid zone that has no Id yet, so the page pushed next gets a zone its records
        /// can point to; a zone without a description gets an alert and false.
        /// </summary>
        private async Task<bool> SaveValidZona()
        {
            if (!_zona.IsValid())
            {
                await CoreMethods.DisplayAlert("Errore", "Inserire la descrizione della zona", "Ok");
                return false;
            }
            // A zone that already has an Id is not written here; its edits are saved by
            // SaveCommand when the page disappears.
            if (!_zona.Id.HasValue)
            {
                await _repository.CreateZona(_zona);
            }
            return true;
        }

        /// <summary>
        /// This command and the page commands below open their page only when SaveValidZona returns
        /// true, and pass the Zona itself as data.
        /// </summary>
        public ICommand VaniCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (await SaveValidZona())
                        await CoreMethods.PushPageModel<VanoListPageModel>(_zona, false, true);
                });
            }
        }

        public ICommand ClassificazioneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (await SaveValidZona())
                    {
                        // The fourteen choices the picker lists, shown in this order.
                        ObservableCollection<string> values = new ObservableCollection<string> { "E1 (1)", "E1 (2)", "E1 (3)", "E2", "E3", "E4 (1)", "E4 (2)",
                                                                                                  "E4 (3)", "E5", "E6 (1)", "E6 (2)", "E6 (3)", "E7", "E8" };
                        string text = "Classificazione (D.P.R. 412/1993)";
                        // Packed as values, title, zone, the same index order that
                        // ZonaConfinanteTipologiaListPageModel.Init reads.
                        object[] data = { values, text, _zona };
                        await CoreMethods.PushPageModel<ZonaClassificazioneListPageModel>(data, false, true);
                    }
                });
            }
        }

        public ICommand CapacitaTermicaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (await SaveValidZona())
                        await CoreMethods.PushPageModel<CapacitaTermicaPageModel>(_zona, false, true);
                });
            }
        }

        public ICommand EmissioneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (await SaveValidZona())
                        await CoreMethods.PushPageModel<EmissionePageModel>(_zona, false, true);
                });
            }
        }

        public ICommand RegolazioneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (await SaveValidZona())
                        await CoreMethods.PushPageModel<RegolazionePageModel>(_zona, false, true);
                });
            }
        }

        public ICommand VentilazioneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    if (await SaveValidZona())
                        await CoreMethods.PushPageModel<VentilazionePageModel>(_zona, false, true);
                });
            }
        }
    }
}
