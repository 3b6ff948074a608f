/*
 * Edits the one Regolazione record tied to a Zona. Init loads the stored record by zone id or
 * starts a new one, then links it to the zone and its pratica. The two text fields are chosen on
 * pick-list pages that receive the record itself, write the choice into it and pop it back.
 * ReverseInit then refreshes the bindings. The record is handed to the repository each time the
 * page disappears.
 */
using System;
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Edit page for the single regulation record of a zone; Init expects that Zona.
    /// </summary>
    public class RegolazionePageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Zona _zona;
        private Regolazione _regolazione;

        public string RegolazioneSistema
        {
            get
            {
                return _regolazione.Sistema;
            }
            set
            {
                _regolazione.Sistema = value;
                RaisePropertyChanged();
            }
        }

        public string RegolazioneTipologiaProdotto
        {
            get
            {
                return _regolazione.TipologiaProdotto;
            }
            set
            {
                _regolazione.TipologiaProdotto = value;
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            _zona = initData as Zona;
            LoadRegolazione();
            // A null result from the repository starts a fresh record, so the properties above
            // never read from null.
            if (_regolazione == null)
            {
                _regolazione = new Regolazione();
            }
            // Both ids are set on every Init, whether the record was loaded or new, so the saved
            // record points at this zone and its pratica.
            _regolazione.ZonaId = _zona.Id;
            _regolazione.PraticaId = _zona.PraticaId;

            base.Init(initData);
            // Both properties are announced by name so the view rereads them from the record
            // chosen above.
            RaisePropertyChanged("RegolazioneSistema");
            RaisePropertyChanged("RegolazioneTipologiaProdotto");
        }

        /// <summary>
        /// Both pick-lists pop back the same Regolazione instance they were given.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            // Since the pick-lists edit this same instance, these copies leave the values as they
            // are; the two change notifications are what refresh the view.
            _regolazione.Sistema = (returnedData as Regolazione).Sistema;
            _regolazione.TipologiaProdotto = (returnedData as Regolazione).TipologiaProdotto;
            RaisePropertyChanged("RegolazioneSistema");
            RaisePropertyChanged("RegolazioneTipologiaProdotto");
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            // Saves on every disappearance, with whatever values the record holds at that moment.
            SaveCommand.Execute(null);
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // No validity check runs here, unlike other save commands, so the record is
                    // handed to the repository even with empty fields.
                    await _repository.CreateRegolazione(_regolazione);
                });
            }
        }

        public ICommand SelectSistemaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Solo climatica (compensazione con sonda esterna)");
                    values.Add("Solo per singolo ambiente");
                    values.Add("Solo di zona");
                    values.Add("Per singolo ambiente + climatica");
                    values.Add("Per zona + climatica");
                    string text = "Sistema di regolazione";
                    // Order matters, because the pick-list's Init reads this array by position:
                    // values, then title, then the record.
                    object[] data = { values, text, _regolazione };
                    await CoreMethods.PushPageModel<RegolazioneSistemaListPageModel>(data, false, true);
                });
            }
        }

        public ICommand SelectTipologiaProdottoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("On off");
                    values.Add("P banda prop. 0,5 °C");
                    values.Add("P banda prop. 1 °C");
                    values.Add("P banda prop. 2 °C");
                    values.Add("PI o PID");
                    string text = "Tipologia di prodotto";
                    // Same layout as the system pick-list, so the product-type list can read it by
                    // the same indexes.
                    object[] data = { values, text, _regolazione };
                    await CoreMethods.PushPageModel<RegolazioneTipologiaProdottoListPageModel>(data, false, true);
                });
            }
        }

        private void LoadRegolazione()
        {
            // Blocks until the repository task finishes, so Init continues with _regolazione
            // either loaded or null.
            Task<Regolazione> t = _repository.GetRegolazione(_zona.Id);
            t.Wait();
            _regolazione = t.Result;
        }
    }
}
