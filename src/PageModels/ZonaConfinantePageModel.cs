/*
 * Binds the view to a ZonaConfinante through wrapper properties that read and write the record
 * directly. Init takes the pratica and zone from the array, makes a new zone when none is given,
 * and stamps the pratica id on it. The Tipologia choice goes through
 * ZonaConfinanteTipologiaListPageModel, which receives the values, a title and this record;
 * ReverseInit copies the returned Tipologia and refreshes. Each time the page disappears,
 * SaveCommand stores the zone if it passes IsValid.
 */
using System;
using System.Collections.ObjectModel;
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Edit page for one neighbouring zone. Init expects an object array of pratica and an
    /// optional existing ZonaConfinante; a new one is made when none is given.
    /// </summary>
    public class ZonaConfinantePageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Pratica _pratica;
        /// <summary>
        /// Every wrapper property dereferences this field, so Init must set it before the view
        /// reads them.
        /// </summary>
        private ZonaConfinante _zonaConfinante;

        public string ZonaConfinanteDescrizione
        {
            get
            {
                return _zonaConfinante.Descrizione;
            }
            set
            {
                _zonaConfinante.Descrizione = value;
                RaisePropertyChanged();
            }
        }

        public bool ZonaConfinanteNonClimatizzata
        {
            get
            {
                return _zonaConfinante.NonClimatizzata;
            }
            set
            {
                _zonaConfinante.NonClimatizzata = value;
                RaisePropertyChanged();
                // EnableTipologia is derived from NonClimatizzata, so its change is raised here
                // too. For example, ticking the box raises both names, and the type field becomes
                // enabled.
                RaisePropertyChanged("EnableTipologia");
            }
        }

        public string ZonaConfinanteTipologia
        {
            get
            {
                return _zonaConfinante.Tipologia;
            }
            set
            {
                _zonaConfinante.Tipologia = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The type applies only to a zone that is not climatised; the setter only raises the
        /// change event.
        /// </summary>
        public bool EnableTipologia
        {
            get
            {
                return _zonaConfinante.NonClimatizzata;
            }
            set
            {
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            _pratica = data[0] as Pratica;
            _zonaConfinante = data[1] as ZonaConfinante;
            // A null second item, which the list's insert command sends, starts a new record.
            if (_zonaConfinante == null)
            {
                _zonaConfinante = new ZonaConfinante();
            }
            // This is set for new and existing zones alike, so the saved record stays tied to this
            // pratica.
            _zonaConfinante.PraticaId = _pratica.Id;

            base.Init(initData);
            // All four names are raised so the view rereads them from the record chosen above,
            // including the enabled state of the type field.
            RaisePropertyChanged("ZonaConfinanteDescrizione");
            RaisePropertyChanged("ZonaConfinanteNonClimatizzata");
            RaisePropertyChanged("ZonaConfinanteTipologia");
            RaisePropertyChanged("EnableTipologia");
        }

        /// <summary>
        /// The type picker pops back the same ZonaConfinante it was given.
        /// </summary>
        public override void ReverseInit(object returnedData)
        {
            // Only Tipologia is copied back; the description and the climatised flag are not
            // touched by the pick-list.
            _zonaConfinante.Tipologia = (returnedData as ZonaConfinante).Tipologia;
            RaisePropertyChanged("ZonaConfinanteTipologia");
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Runs after the base handling and saves the current values every time the page
            // disappears. An invalid zone produces the alert instead of a save.
            SaveCommand.Execute(null);
        }

        /// <summary>
        /// A zone without a description is not saved, and an alert says so.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // IsValid gates the store, and an invalid zone only gets an alert.
                    if (!_zonaConfinante.IsValid())
                    {
                        await CoreMethods.DisplayAlert("Errore", "Zona confinante non salvata: inserire la descrizione", "Ok");
                        return;
                    }
                    // The same call is used for a new zone and for one passed in by the list.
                    await _repository.CreateZonaConfinante(_zonaConfinante);
                });
            }
        }

        public ICommand SelectTipologiaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The twelve choices are built fresh on each run of the command.
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Ambiente con una parete esterna");
                    values.Add("Ambiente con almeno due pareti esterne senza serramenti esterni");
                    values.Add("Ambiente con almeno due pareti esterne con serramenti esterni");
                    values.Add("Ambiente con tre pareti esterne");
                    values.Add("Piano interrato o seminterrato senza finestre o serramenti esterni");
                    values.Add("Piano interrato o seminterrato con finestre o serramenti esterni");
                    values.Add("Sottotetto con tasso di ventilazione elevato");
                    values.Add("Sottotetto con altro tipo di copertura non isolata");
                    values.Add("Sottotetto con copertura isolata");
                    values.Add("Aree interne di circolazione senza muri esterni");
                    values.Add("Aree interne di circolazione liberamente ventilate");
                    values.Add("Aree interne di circolazione con almeno un muro esterno");
                    string text = "Tipologia";
                    // Positional array of values, title, and then this record, which the pick-list
                    // pops back to ReverseInit.
                    object[] data = { values, text, _zonaConfinante };
                    await CoreMethods.PushPageModel<ZonaConfinanteTipologiaListPageModel>(data, false, true);
                });
            }
        }
    }
}
