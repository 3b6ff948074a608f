/*
 * Edits one wall of a room by exposing each field of a single Parete as a bindable property that
 * reads and writes the model directly. Init unpacks zone, room and optional wall, creates a wall
 * when none is given, and ties it to the zone, room and pratica. ViewIsAppearing refreshes the
 * element count and the note. The pick-list, note and boundary pages receive the same Parete, and
 * ReverseInit takes the changes back from it. Leaving the page saves the wall, and the elements
 * command saves a new wall before opening its element list.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Edit page for one wall of a room; every bound property reads and writes straight through to
    /// the Parete held in _parete, so Init must run before the view binds.
    /// </summary>
    public class ParetePageModel : FreshBasePageModel
    {
        /// <summary>
        /// Resolved once per page model from the FreshMvvm container; every load, count and save
        /// goes through it.
        /// </summary>
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Zona _zona;
        private Vano _vano;
        private Parete _parete;
        /// <summary>
        /// Cached element count, written only by ViewIsAppearing.
        /// </summary>
        private int _numeroElementi;

        public string PareteDescrizione
        {
            get
            {
                return _parete.Descrizione;
            }
            set
            {
                _parete.Descrizione = value;
                // With no name given, RaisePropertyChanged uses the calling member's name, here
                // PareteDescrizione; the same holds for each setter below.
                RaisePropertyChanged();
            }
        }

        public string PareteLunghezza
        {
            get
            {
                return _parete.Lunghezza;
            }
            set
            {
                _parete.Lunghezza = value;
                RaisePropertyChanged();
            }
        }

        public string PareteAltezza
        {
            get
            {
                return _parete.Altezza;
            }
            set
            {
                _parete.Altezza = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Thickness is the only numeric property here; the other measures pass through as strings.
        /// </summary>
        public int PareteSpessore
        {
            get
            {
                return _parete.Spessore;
            }
            set
            {
                _parete.Spessore = value;
                RaisePropertyChanged();
            }
        }

        public string PareteOrientamento
        {
            get
            {
                return _parete.Orientamento;
            }
            set
            {
                _parete.Orientamento = value;
                RaisePropertyChanged();
            }
        }

        public string PareteColore
        {
            get
            {
                return _parete.Colore;
            }
            set
            {
                _parete.Colore = value;
                RaisePropertyChanged();
            }
        }

        public string PareteNote
        {
            get
            {
                return _parete.Note;
            }
            set
            {
                _parete.Note = value;
                RaisePropertyChanged();
            }
        }

        public bool PareteConfinante
        {
            get
            {
                return _parete.Confinante;
            }
            set
            {
                _parete.Confinante = value;
                RaisePropertyChanged();
            }
        }

        public string PareteOstruzioneProfondita
        {
            get
            {
                return _parete.OstruzioneProfondita;
            }
            set
            {
                _parete.OstruzioneProfondita = value;
                RaisePropertyChanged();
            }
        }

        public string PareteOstruzioneDistanza
        {
            get
            {
                return _parete.OstruzioneDistanza;
            }
            set
            {
                _parete.OstruzioneDistanza = value;
                RaisePropertyChanged();
            }
        }

        public string PareteAggettiHProfondita
        {
            get
            {
                return _parete.AggettiHProfondita;
            }
            set
            {
                _parete.AggettiHProfondita = value;
                RaisePropertyChanged();
            }
        }

        public string PareteAggettiHDistanza
        {
            get
            {
                return _parete.AggettiHDistanza;
            }
            set
            {
                _parete.AggettiHDistanza = value;
                RaisePropertyChanged();
            }
        }

        public string PareteAggettiVProfondita
        {
            get
            {
                return _parete.AggettiVProfondita;
            }
            set
            {
                _parete.AggettiVProfondita = value;
                RaisePropertyChanged();
            }
        }

        public string PareteAggettiVDistanza
        {
            get
            {
                return _parete.AggettiVDistanza;
            }
            set
            {
                _parete.AggettiVDistanza = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Read-only in practice, as SolaioConfinaCon: the zone ("Z") or neighbouring zone ("ZC")
        /// that the wall borders, empty when none is set or found.
        /// </summary>
        public string PareteConfinaCon
        {
            get
            {
                // Object.Equals(null, x) is true only when x is null, so an unset type returns an
                // empty string before Equals is called on it.
                if (Object.Equals(null, _parete.ConfinanteTipo))
                {
                    return "";
                }
                if (_parete.ConfinanteTipo.Equals("Z"))
                {
                    // Blocks on the lookup every time the getter runs. Example: type "Z" with
                    // ConfineZonaId 7 returns zone 7's Descrizione. If zone 7 is not found, the
                    // code falls through to the "ZC" test, which fails, and returns an empty
                    // string.
                    Task<Zona> t = _repository.GetZona(_parete.ConfineZonaId);
                    t.Wait();
                    if (t.Result != null)
                    {
                        return t.Result.Descrizione;
                    }
                }
                if (_parete.ConfinanteTipo.Equals("ZC"))
                {
                    // Same lookup against neighbouring zones. ConfineZonaId holds either kind of
                    // Id, and the type says which table it refers to.
                    Task<ZonaConfinante> t = _repository.GetZonaConfinante(_parete.ConfineZonaId);
                    t.Wait();
                    if (t.Result != null)
                    {
                        return t.Result.Descrizione;
                    }
                }
                return "";
            }
            set
            {
                // The value is ignored; the setter only re-raises the change so that the getter
                // runs again.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The number of the wall's elements, counted each time the page shows.
        /// </summary>
        public int PareteNumeroElementi
        {
            get
            {
                return _numeroElementi;
            }
            set
            {
                // As with PareteConfinaCon, the assigned value is discarded and only the
                // notification is raised.
                RaisePropertyChanged();
            }
        }

        public string ZonaVanoDescrizione
        {
            get
            {
                // Example: zone "Piano terra" and room "Cucina" give "Piano terra / Cucina".
                return _zona.Descrizione + " / " + _vano.Descrizione;
            }
            set
            {
                RaisePropertyChanged();
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // Notes and elements are edited on other pages, so both are read again here.
            Task<List<Elemento>> t = _repository.GetAllElemento(_parete.Id);
            // Blocks until the list is read, so the count is ready before the notification below.
            t.Wait();
            _numeroElementi = t.Result.Count;
            RaisePropertyChanged("PareteNumeroElementi");
            RaisePropertyChanged("PareteNote");
            base.ViewIsAppearing(sender, e);
        }

        /// <summary>
        /// Expects an object array of zone, room and an optional existing Parete; with no Parete a
        /// new one is made.
        /// </summary>
        public override void Init(object initData)
        {
            object[] data = initData as object[];
            _zona = data[0] as Zona;
            _vano = data[1] as Vano;
            _parete = data[2] as Parete;
            if (_parete == null)
            {
                _parete = new Parete();
            }
            // These Ids are set for new and existing walls alike, so the wall always belongs to
            // the zone, room and pratica passed in, whatever it held before.
            _parete.PraticaId = _zona.PraticaId;
            _parete.ZonaId = _zona.Id;
            _parete.VanoId = _vano.Id;

            // Each bound property is raised so the view picks up the wall's stored values;
            // PareteNumeroElementi is left to ViewIsAppearing.
            base.Init(initData);
            RaisePropertyChanged("PareteDescrizione");
            RaisePropertyChanged("PareteLunghezza");
            RaisePropertyChanged("PareteAltezza");
            RaisePropertyChanged("PareteSpessore");
            RaisePropertyChanged("PareteOrientamento");
            RaisePropertyChanged("PareteColore");
            RaisePropertyChanged("PareteNote");
            RaisePropertyChanged("PareteConfinante");
            RaisePropertyChanged("PareteConfinaCon");
            RaisePropertyChanged("PareteOstruzioneProfondita");
            RaisePropertyChanged("PareteOstruzioneDistanza");
            RaisePropertyChanged("PareteAggettiHProfondita");
            RaisePropertyChanged("PareteAggettiHDistanza");
            RaisePropertyChanged("PareteAggettiVProfondita");
            RaisePropertyChanged("PareteAggettiVDistanza");
        }

        /// <summary>
        /// The pick-list and note pages pop back with the same Parete instance they were given, and
        /// these fields are copied back from it.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            // The pick-list and boundary pages return the very instance they were given, so these
            // assignments copy _parete onto itself, and the notifications below are what refresh
            // the view.
            _parete.Orientamento = (returnedData as Parete).Orientamento;
            _parete.Colore = (returnedData as Parete).Colore;
            _parete.ConfineZonaId = (returnedData as Parete).ConfineZonaId;
            _parete.ConfinanteTipo = (returnedData as Parete).ConfinanteTipo;
            _parete.Note = (returnedData as Parete).Note;

            // Both boundary fields show only through PareteConfinaCon, so four notifications cover
            // the five copied fields.
            RaisePropertyChanged("PareteOrientamento");
            RaisePropertyChanged("PareteColore");
            RaisePropertyChanged("PareteNote");
            RaisePropertyChanged("PareteConfinaCon");
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            // Disappearing also fires when a pick-list, note or element page is pushed on top, so
            // the wall is saved then too, not only when the user leaves it.
            base.ViewIsDisappearing(sender, e);
            // Execute does not await the command's async body, so the save finishes after this
            // method has returned.
            SaveCommand.Execute(null);
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The same repository call is used here and by ElementiCommand for a wall that
                    // has no Id yet.
                    await _repository.CreateParete(_parete);
                });
            }
        }

        public ICommand SelectOrientamentoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Eight compass points in clockwise order; the chosen string is stored as it
                    // is in Orientamento.
                    ObservableCollection<string> values = new ObservableCollection<string> { "Nord", "Nord-Est", "Est", "Sud-Est", "Sud", "Sud-Ovest", "Ovest", "Nord-Ovest" };
                    string text = "Orientamento";
                    // The pick-list shows the title from slot 1. The wall in slot 2 is the
                    // instance it writes into and pops back.
                    object[] data = { values, text, _parete };
                    await CoreMethods.PushPageModel<PareteOrientamentoListPageModel>(data, false, true);
                });
            }
        }

        public ICommand SelectColoreCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Three shades; the chosen text is stored in Colore.
                    ObservableCollection<string> values = new ObservableCollection<string> { "Chiaro", "Medio", "Scuro" };
                    string text = "Colore parete (coeff. ass. solare)";
                    object[] data = { values, text, _parete };
                    await CoreMethods.PushPageModel<PareteColoreListPageModel>(data, false, true);
                });
            }
        }

        public ICommand InsertNoteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The note page edits this same instance, and ViewIsAppearing re-raises
                    // PareteNote when this page shows again.
                    await CoreMethods.PushPageModel<PareteNotePageModel>(_parete, false, true);
                });
            }
        }

        public ICommand SelectConfineCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The boundary page lists the pratica's other zones and its neighbouring
                    // zones, using the PraticaId and ZonaId set in Init.
                    await CoreMethods.PushPageModel<PareteConfineListPageModel>(_parete, false, true);
                });
            }
        }

        public ICommand ElementiCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A new wall is saved first, so its elements get a wall Id to point to.
                    if (!_parete.Id.HasValue)
                    {
                        await _repository.CreateParete(_parete);
                    }
                    // The element list receives zone, room and wall in that order.
                    object[] data = { _zona, _vano, _parete };
                    await CoreMethods.PushPageModel<ElementoListPageModel>(data, false, true);
                });
            }
        }
    }
}
