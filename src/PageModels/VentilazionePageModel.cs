/*
 * Edits the single Ventilazione record of a Zona. Init loads it by zone id, creates a new one when
 * the repository returns none, and stamps it with the zone and pratica ids. The tipologia is
 * chosen on a list page that gets [values, prompt, _ventilazione] and hands the object back to
 * ReverseInit. The record is written through CreateVentilazione whenever the view disappears.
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
    public class VentilazionePageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Zona _zona;
        private Ventilazione _ventilazione;

        public string VentilazioneTipologia
        {
            get
            {
                return _ventilazione.Tipologia;
            }
            set
            {
                _ventilazione.Tipologia = value;
                RaisePropertyChanged();
            }
        }


        public override void Init(object initData)
        {
            // initData must be a Zona; LoadVentilazione reads _zona.Id right away.
            _zona = initData as Zona;
            LoadVentilazione();
   
            base.Init(initData);
            // A null result from the repository means no record is stored for this zone yet.
            if (_ventilazione == null)
            {
                _ventilazione = new Ventilazione();
            }
            _ventilazione.ZonaId = _zona.Id;
            _ventilazione.PraticaId = _zona.PraticaId;

            base.Init(initData);
            RaisePropertyChanged("VentilazioneTipologia");
        }

        public override void ReverseInit(object returnedData)
        {
            // returnedData is expected to be a Ventilazione; only Tipologia is copied onto the
            // edited record.
            _ventilazione.Tipologia = (returnedData as Ventilazione).Tipologia;
            RaisePropertyChanged("VentilazioneTipologia");
        }


        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            // Runs the save on every disappearance; as with the other save commands, Execute does
            // not wait for the repository call.
            SaveCommand.Execute(null);
        }


        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _repository.CreateVentilazione(_ventilazione);
                });
            }
        }



        public ICommand SelectTipologiaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // These two options are the full list shown on
                    // VentilazioneTipologiaListPageModel.
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Naturale");
                    values.Add("Solo meccanica");
                    string text = "Sistema di regolazione";
                    object[] data = { values, text, _ventilazione };
                    await CoreMethods.PushPageModel<VentilazioneTipologiaListPageModel>(data, false, true);
                });
            }
        }



        private void LoadVentilazione()
        {
            // Blocks until the lookup finishes and may leave _ventilazione null, a case Init
            // handles after the call.
            Task<Ventilazione> t = _repository.GetVentilazione(_zona.Id);
            t.Wait();
            _ventilazione = t.Result;
        }

    }
}
