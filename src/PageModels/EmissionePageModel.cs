/*
 * Edits the Emissione record of one Zona and saves it through the repository whenever the view
 * disappears. Init loads the zone's existing Emissione, or creates one, and stamps it with the
 * zone and practice ids. The TerminaleErogazione is picked on a child list page that receives this
 * same Emissione and pops it back. ReverseInit then copies the choice and refreshes both the
 * terminal text and EnableFattoreCorrettivo. The FattoreCorrettivo field is enabled only for a
 * fixed set of terminal names.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class EmissionePageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        private Zona _zona;
        private Emissione _emissione;

        public string EmissioneTerminaleErogazione
        {
            get { return _emissione.TerminaleErogazione; }
            set
            {
                _emissione.TerminaleErogazione = value;
                RaisePropertyChanged("EmissioneTerminaleErogazione");
            }
        }

        public string EmissioneFattoreCorrettivo
        {
            get { return _emissione.FattoreCorrettivo; }
            set
            {
                _emissione.FattoreCorrettivo = value;
                RaisePropertyChanged("EmissioneFattoreCorrettivo");
            }
        }

        public string EmissioneAltezzaLocali
        {
            get { return _emissione.AltezzaLocali; }
            set
            {
                _emissione.AltezzaLocali = value;
                RaisePropertyChanged("EmissioneAltezzaLocali");
            }
        }

        public bool EmissioneAusiliariFunzionamentoContinuo
        {
            get { return _emissione.AusiliariFunzionamentoContinuo;}
            set
            {
                _emissione.AusiliariFunzionamentoContinuo = value;
                RaisePropertyChanged("EmissioneAusiliariFunzionamentoContinuo");
            }
        }

        /// <summary>
        /// Compares exactly and case-sensitively against four terminal names. 'Pannelli a parete'
        /// gives true, while 'Pannelli a parete (disaccopiati termicamente)' or a null terminal
        /// gives false. The setter stores nothing and only triggers a re-read.
        /// </summary>
        public bool EnableFattoreCorrettivo
        {
            get
            {
                if(object.Equals(null, _emissione.TerminaleErogazione))
                {
                    return false;
                }
                else if (_emissione.TerminaleErogazione.Equals("Radiatori su parete esterna isolata") ||
                  _emissione.TerminaleErogazione.Equals("Radiatori su parete esterna e riflettente") ||
                  _emissione.TerminaleErogazione.Equals("Radiatori su parete esterna non isolata") ||
                  _emissione.TerminaleErogazione.Equals("Pannelli a parete"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                RaisePropertyChanged("EnableFattoreCorrettivo");
            }
        }

        public override void Init(object initData)
        {
            // initData must be the Zona. LoadEmissione blocks until the repository returns the
            // zone's Emissione, or null.
            _zona = initData as Zona;
            LoadEmissione();
            base.Init(initData);
            // No Emissione is stored for this zone yet, so a new one is started. Its ids are set
            // just below, so the first save links it to the zone and practice.
            if (_emissione == null)
            {
                _emissione = new Emissione();
            }
            _emissione.ZonaId = _zona.Id;
            _emissione.PraticaId = _zona.PraticaId;
            base.Init(initData);
            // Tells the view to read the fields of the loaded or newly created Emissione.
            RaisePropertyChanged("EmissioneTerminaleErogazione");
            RaisePropertyChanged("EmissioneFattoreCorrettivo");
            RaisePropertyChanged("EmissioneAltezzaLocali");
            RaisePropertyChanged("EmissioneAusiliariFunzionamentoContinuo");
        }

        public override void ReverseInit(object returnedData)
        {
            // returnedData is expected to be the Emissione popped back by the terminal list page,
            // and only TerminaleErogazione is copied. The enable flag is re-raised because it is
            // computed from that value.
            _emissione.TerminaleErogazione = (returnedData as Emissione).TerminaleErogazione;
            RaisePropertyChanged("EmissioneTerminaleErogazione");
            RaisePropertyChanged("EnableFattoreCorrettivo");
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            // Saves on every disappearance. Execute starts the async save and returns before
            // CreateEmissione finishes.
            SaveCommand.Execute(null);
        }

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _repository.CreateEmissione(_emissione);
                });
            }
        }

        public System.Windows.Input.ICommand SelectTerminaleErogazioneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The terminal names offered. Four of them must stay identical to the strings
                    // tested in EnableFattoreCorrettivo, or the correction factor is never enabled
                    // for those terminals.
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Nessuno");
                    values.Add("Termoconvettori");
                    values.Add("Ventilconvettori (Tmedia acqua = 45°C)");
                    values.Add("Bocchette in sistemi ad aria calda");
                    values.Add("Radiatori su parete esterna isolata");
                    values.Add("Radiatori su parete esterna e riflettente");
                    values.Add("Radiatori su parete esterna non isolata");
                    values.Add("Radiatori su parete interna");
                    values.Add("Pannelli isolati annegati a pavimento");
                    values.Add("Pannelli annegati a pavimento");
                    values.Add("Pannelli annegati a soffitto");
                    values.Add("Pannelli a parete");
                    values.Add("Pannelli isolati annegati a pavimento (disaccopiati termicamente)");
                    values.Add("Pannelli annegati a pavimento (disaccopiati termicamente)");
                    values.Add("Pannelli annegati a soffitto (disaccopiati termicamente)");
                    values.Add("Pannelli a parete (disaccopiati termicamente)");
                    values.Add("Generatore d'aria calda singolo a basamento o pensile");
                    values.Add("Aerotermi ad acqua");
                    values.Add("Generatore d'aria calda singolo pensile a condesazione");
                    values.Add("Strisce radianti ad acqua, a vapore, a fuoco diretto");
                    values.Add("Riscaldatori ad infrarossi");
                    string text = "Terminale di erogazione";
                    // The three-item layout that EmissioneTerminaleErogazioneListPageModel.Init
                    // reads: values, title, Emissione.
                    object[] objects = new object[] { values, text, _emissione };
                    await CoreMethods.PushPageModel<EmissioneTerminaleErogazioneListPageModel>(objects, false, true);
                });
            }
        }

        private void LoadEmissione()
        {
            // Blocks the calling thread with Wait until the repository answers, so Init has the
            // result before it continues.
            var task = _repository.GetEmissione(_zona.Id);
            task.Wait();
            _emissione = task.Result;
        }

    }
}
