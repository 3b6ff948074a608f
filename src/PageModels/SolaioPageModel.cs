/*
 * Edits one Solaio record that belongs to a Zona and a Vano. Each Solaio* property reads and
 * writes the shared _solaio object directly and raises change notification, so edits are kept on
 * the model without a separate commit step. Init unpacks a [zona, vano, solaio] array, creates a
 * Solaio when none is given, and stamps it with the zone, room and pratica ids. The selection
 * commands push list pages that get the same _solaio, and ReverseInit copies the chosen fields
 * back and refreshes the bindings. Leaving the view runs SaveCommand, which hands _solaio to the
 * repository's CreateSolaio.
 */
using System;
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace RenteTix.PageModels
{
    public class SolaioPageModel : FreshBasePageModel
    {
        /// <summary>
        /// Resolved from the FreshIOC container when the page model is constructed; used both for
        /// the boundary lookups in SolaioConfinaCon and for saving.
        /// </summary>
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Zona _zona;
        private Vano _vano;
        /// <summary>
        /// Every Solaio* getter dereferences this field, so reading any of them before Init assigns
        /// it throws a NullReferenceException.
        /// </summary>
        private Solaio _solaio;
        /// <summary>
        /// Recomputed in Init and ReverseInit; true only when Tipologia equals "Solaio esterno
        /// inclinato" exactly (case-sensitive), and false for null or empty.
        /// </summary>
        private bool _enabledTilt;

        public SolaioPageModel()
        {

        }

        public string SolaioDescrizione
        {
            get
            {
                return _solaio.Descrizione;
            }
            set
            {
                _solaio.Descrizione = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioArea
        {
            get
            {
                return _solaio.Area;
            }
            set
            {
                _solaio.Area = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioTipologia
        {
            get
            {
                return _solaio.Tipologia;
            }
            set
            {
                _solaio.Tipologia = value;
                RaisePropertyChanged();
            }
        }

        public int SolaioSpessore
        {
            get
            {
                return _solaio.Spessore;
            }
            set
            {
                _solaio.Spessore = value;
                RaisePropertyChanged();
            }
        }

        public int SolaioInclinazione
        {
            get
            {
                return _solaio.Inclinazione;
            }
            set
            {
                _solaio.Inclinazione = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioColore
        {
            get
            {
                return _solaio.Colore;
            }
            set
            {
                _solaio.Colore = value;
                RaisePropertyChanged();
            }
        }

        public bool SolaioConfinante
        {
            get
            {
                return _solaio.Confinante;
            }
            set
            {
                _solaio.Confinante = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioConfinanteTipo
        {
            get
            {
                return _solaio.ConfinanteTipo;
            }
            set
            {
                _solaio.ConfinanteTipo = value;
                RaisePropertyChanged();
            }
        }

        public int SolaioConfineZonaId
        {
            get
            {
                return _solaio.ConfineZonaId;
            }
            set
            {
                _solaio.ConfineZonaId = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioOstruzioneProfondita
        {
            get
            {
                return _solaio.OstruzioneProfondita;
            }
            set
            {
                _solaio.OstruzioneProfondita = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioOstruzioneDistanza
        {
            get
            {
                return _solaio.OstruzioneDistanza;
            }
            set
            {
                _solaio.OstruzioneDistanza = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioAggettiHProfondita
        {
            get
            {
                return _solaio.AggettiHProfondita;
            }
            set
            {
                _solaio.AggettiHProfondita = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioAggettiHDistanza
        {
            get
            {
                return _solaio.AggettiHDistanza;
            }
            set
            {
                _solaio.AggettiHDistanza = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The getter and setter use the model's AggettiVDistanza, while SolaioAggettiVDistanza
        /// below uses AggettiVProfondita, so the two V properties are cross-mapped to the model
        /// fields.
        /// </summary>
        public string SolaioAggettiVProfondita//invertito per query
        {
            get
            {
                return _solaio.AggettiVDistanza;
            }
            set
            {
                _solaio.AggettiVDistanza = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioAggettiVDistanza
        {
            get
            {
                return _solaio.AggettiVProfondita;
            }
            set
            {
                _solaio.AggettiVProfondita = value;
                RaisePropertyChanged();
            }
        }

        public string SolaioNote
        {
            get
            {
                return _solaio.Note;
            }
            set
            {
                _solaio.Note = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Computed label for the neighbouring area; nothing here is stored on the model.
        /// </summary>
        public string SolaioConfinaCon
        {
            get
            {
                // A null ConfinanteTipo short-circuits to an empty string before the Equals calls
                // below, which would otherwise throw on null.
                if (Object.Equals(null, _solaio.ConfinanteTipo))
                {
                    return "";
                }
                // "Z" means ConfineZonaId is looked up as a Zona, for example ConfinanteTipo "Z"
                // with ConfineZonaId 7 shows the description of GetZona(7); the call blocks until
                // the repository task finishes.
                if (_solaio.ConfinanteTipo.Equals("Z"))
                {
                    Task<Zona> t = _repository.GetZona(_solaio.ConfineZonaId);
                    t.Wait();
                    if (t.Result != null)
                    {
                        return t.Result.Descrizione;
                    }
                }
                // "ZC" uses the same id against GetZonaConfinante instead. Any other code, or a
                // lookup that returns null, falls through to the empty string.
                if (_solaio.ConfinanteTipo.Equals("ZC"))
                {
                    Task<ZonaConfinante> t = _repository.GetZonaConfinante(_solaio.ConfineZonaId);
                    t.Wait();
                    if (t.Result != null)
                    {
                        return t.Result.Descrizione;
                    }
                }
                return "";
            }
            // The assigned value is ignored; the setter only raises change notification so
            // bindings re-read the computed getter.
            set
            {
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The setter ignores its value; the flag changes only through _enabledTilt in Init and
        /// ReverseInit.
        /// </summary>
        public bool EnableInclinazione
        {
            get
            {
                return _enabledTilt;
            }
            set
            {
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Joins the two descriptions with " / ", so zone "A" and room "B" show as "A / B". Both
        /// _zona and _vano must be set, and the setter ignores its value.
        /// </summary>
        public string ZonaVanoDescrizione
        {
            get
            {
                return _zona.Descrizione + " / " + _vano.Descrizione;
            }
            set
            {
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// Only the note is re-raised here, so a Note changed on the shared _solaio while another
        /// page was on top is re-read when this view comes back.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            RaisePropertyChanged("SolaioNote");
            base.ViewIsAppearing(sender, e);
        }

        /// <summary>
        /// Expects an object array with at least three entries: Zona, Vano, and either a Solaio or
        /// null. The Zona and the Vano must be non-null because their fields are read below.
        /// </summary>
        public override void Init(object initData)
        {
            object[] data = initData as object[];
            _zona = data[0] as Zona;
            _vano = data[1] as Vano;
            _solaio = data[2] as Solaio;
            // A new Solaio takes the room's SuperficieUtile as its initial Area.
            if (_solaio == null)
            {
                _solaio = new Solaio();
                _solaio.Area = _vano.SuperficieUtile;
            }
            // The ids are overwritten even on an existing Solaio, so it always points at the Zona
            // and Vano that were passed in.
            _solaio.PraticaId = _zona.PraticaId;
            _solaio.ZonaId = _zona.Id;
            _solaio.VanoId = _vano.Id;

            // The notifications come after _solaio is assigned, so the view reads the loaded
            // values rather than the empty state it bound to first.
            base.Init(initData);
            RaisePropertyChanged("SolaioDescrizione");
            RaisePropertyChanged("SolaioArea");
            RaisePropertyChanged("SolaioSpessore");
            RaisePropertyChanged("SolaioInclinazione");
            RaisePropertyChanged("SolaioColore");
            RaisePropertyChanged("SolaioNote");
            RaisePropertyChanged("SolaioConfinante");
            RaisePropertyChanged("SolaioConfineZonaId");
            RaisePropertyChanged("SolaioConfinaCon");
            RaisePropertyChanged("SolaioConfinanteTipo");
            RaisePropertyChanged("SolaioOstruzioneDistanza");
            RaisePropertyChanged("SolaioOstruzioneProfondita");
            RaisePropertyChanged("SolaioAggettiHDistanza");
            RaisePropertyChanged("SolaioAggettiHProfondita");
            RaisePropertyChanged("SolaioAggettiVDistanza");
            RaisePropertyChanged("SolaioAggettiVProfondita");

            // The IsNullOrEmpty guard runs first so Equals is never called on a null Tipologia.
            _enabledTilt = !string.IsNullOrEmpty(_solaio.Tipologia) && _solaio.Tipologia.Equals("Solaio esterno inclinato");
            RaisePropertyChanged("EnableInclinazione");
        }

        /// <summary>
        /// returnedData is expected to be a Solaio from one of the pushed pages. Any other type
        /// makes the "as" cast null, and the first copy throws. Only these four fields are copied
        /// onto _solaio.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            _solaio.Tipologia = (returnedData as Solaio).Tipologia;
            _solaio.ConfineZonaId = (returnedData as Solaio).ConfineZonaId;
            _solaio.ConfinanteTipo = (returnedData as Solaio).ConfinanteTipo;
            _solaio.Note = (returnedData as Solaio).Note;

            RaisePropertyChanged("SolaioTipologia");
            RaisePropertyChanged("SolaioNote");
            // Colore is not copied above, so this shows whatever Colore is already on _solaio.
            RaisePropertyChanged("SolaioColore");
            RaisePropertyChanged("SolaioConfinante");
            RaisePropertyChanged("SolaioConfinaCon");
            // An empty description takes the chosen Tipologia. For example, picking "Solaio
            // superiore" on a blank description sets the description to "Solaio superiore"; a
            // non-empty description is kept as is.
            if (Object.Equals(null, _solaio.Descrizione) || _solaio.Descrizione.Equals(""))
            {
                _solaio.Descrizione = _solaio.Tipologia;
                RaisePropertyChanged("SolaioDescrizione");
            }
            // Same rule as in Init, so the tilt field turns on or off right after a new Tipologia
            // is chosen.
            _enabledTilt = !string.IsNullOrEmpty(_solaio.Tipologia) && _solaio.Tipologia.Equals("Solaio esterno inclinato");
            RaisePropertyChanged("EnableInclinazione");
        }

        /// <summary>
        /// The base handler runs first; then the current _solaio is saved each time the view
        /// disappears.
        /// </summary>
        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            SaveCommand.Execute(null);
        }

        public ICommand SaveCommand
        {
            get
            {
                // Execute returns at the first await inside this async lambda, so the caller does
                // not wait for CreateSolaio to finish.
                return new Command(async () =>
                {
                    await _repository.CreateSolaio(_solaio);
                });
            }
        }

        public ICommand SelectTipologiaCommand
        {
            get
            {
                // The array order (values, prompt, _solaio) matches the order
                // SolaioTipologiaListPageModel.Init reads. The string "Solaio esterno inclinato"
                // must stay identical to the one checked for the tilt flag.
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Solaio inferiore");
                    values.Add("Solaio superiore");
                    values.Add("Solaio esterno orizzontale");
                    values.Add("Solaio esterno inclinato");
                    values.Add("Solaio interno alla zona");

                    string text = "Tipologia di solaio";

                    object[] data = {values, text, _solaio};
                    await CoreMethods.PushPageModel<SolaioTipologiaListPageModel>(data, false, true);
                });
            }
        }

        public ICommand SelectColoreCommand
        {
            get
            {
                // Sends the same three-element layout with the colour options to
                // SolaioColoreListPageModel, along with the shared _solaio.
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Chiaro");
                    values.Add("Medio");
                    values.Add("Scuro");

                    string text = "Colore solaio (coeff. ass. solare)";

                    object[] data = { values, text, _solaio };
                    await CoreMethods.PushPageModel<SolaioColoreListPageModel>(data, false, true);
                });
            }
        }

        public ICommand InsertNoteCommand
        {
            get
            {
                // The notes page gets _solaio itself rather than an array; ViewIsAppearing and
                // ReverseInit refresh SolaioNote afterwards.
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<SolaioNotePageModel>(_solaio, false, true);
                });
            }
        }

        public ICommand SelectConfineCommand
        {
            get
            {
                // Also passes _solaio directly; ReverseInit copies ConfinanteTipo and
                // ConfineZonaId from the returned object and re-raises SolaioConfinaCon.
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<SolaioConfineListPageModel>(_solaio, false, true);
                });
            }
        }



    }
}
