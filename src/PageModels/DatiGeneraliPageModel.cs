/*
 * Edits the DatiGenerali record of one Pratica. Init loads the stored record synchronously,
 * creates an empty one if none exists, sets its PraticaId and raises change notifications for all
 * eight bound properties. Only PermeabilitaVento is picked from a list: SelectPermeabilitaCommand
 * pushes the picker with this record, and ReverseInit copies back just that field. Each time the
 * view disappears, SaveCommand passes the record to CreateDatiGenerali.
 */
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Plugin.Settings;


namespace RenteTix.PageModels
{
    public class DatiGeneraliPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        private Pratica _pratica;
        private DatiGenerali _datigenerali;

        /// <summary>
        /// Each property reads and writes through _datigenerali and throws if used before Init has
        /// set it.
        /// </summary>
        public string DatiGeneraliComune { get { return _datigenerali.Comune; } set { _datigenerali.Comune = value; RaisePropertyChanged("DatiGeneraliComune"); } }
        public string DatiGeneraliUbicazione { get { return _datigenerali.Ubicazione; } set { _datigenerali.Ubicazione = value; RaisePropertyChanged("DatiGeneraliUbicazione"); } }
        public string DatiGeneraliNunita { get { return _datigenerali.Nunita; } set { _datigenerali.Nunita = value; RaisePropertyChanged("DatiGeneraliNunita"); } }
        public string DatiGeneraliNpiani { get { return _datigenerali.Npiani; } set { _datigenerali.Npiani = value; RaisePropertyChanged("DatiGeneraliNpiani"); } }
        public bool DatiGeneraliCentroStorico { get { return _datigenerali.CentroStorico; } set { _datigenerali.CentroStorico = value; RaisePropertyChanged("DatiGeneraliCentroStorico"); } }
        public bool DatiGeneraliFacciateVento { get { return _datigenerali.FacciateVento; } set { _datigenerali.FacciateVento = value; RaisePropertyChanged("DatiGeneraliFacciateVento"); } }
        public bool DatiGeneraliResidenzialeMonofamiliare { get { return _datigenerali.ResidenzialeMonofamiliare; } set { _datigenerali.ResidenzialeMonofamiliare = value; RaisePropertyChanged("DatiGeneraliResidenzialeMonofamiliare"); } }
        public string DatiGeneraliPermeabilitaVento { get { return _datigenerali.PermeabilitaVento; } set { _datigenerali.PermeabilitaVento = value; RaisePropertyChanged("DatiGeneraliPermeabilitaVento"); } }
    

        public override void Init(object initData)
        {
            // initData must be a Pratica; otherwise LoadDatiGenerali throws on _pratica.Id.
            _pratica = initData as Pratica;
            LoadDatiGenerali();

            if (_datigenerali == null)
            {
                _datigenerali = new DatiGenerali();
            }
            // PraticaId is set on both loaded and new records, so a fresh record is linked before
            // its first save.
            _datigenerali.PraticaId = _pratica.Id;

            base.Init(initData);
            RaisePropertyChanged("DatiGeneraliComune");
            RaisePropertyChanged("DatiGeneraliUbicazione");
            RaisePropertyChanged("DatiGeneraliNpiani");
            RaisePropertyChanged("DatiGeneraliNunita");
            RaisePropertyChanged("DatiGeneraliCentroStorico");
            RaisePropertyChanged("DatiGeneraliFacciateVento");
            RaisePropertyChanged("DatiGeneraliResidenzialeMonofamiliare");
            RaisePropertyChanged("DatiGeneraliPermeabilitaVento");
        }

        public override void ReverseInit(object returnedData)
        {
            // Only PermeabilitaVento comes back from the picker; returnedData must be a
            // DatiGenerali, or this line throws.
            _datigenerali.PermeabilitaVento = (returnedData as DatiGenerali).PermeabilitaVento;
            RaisePropertyChanged("DatiGeneraliPermeabilitaVento");
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            // The async save is started but not awaited here.
            SaveCommand.Execute(null);
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _repository.CreateDatiGenerali(_datigenerali);
                });
            }
        }

        public ICommand SelectPermeabilitaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Choices appear in the order Bassa, Media, Alta, and the chosen text is
                    // stored as is.
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Bassa");
                    values.Add("Media");
                    values.Add("Alta");
                    string text = "Permeabilità dell'involucro al vento";
                    object[] data = new object[] { values, text, _datigenerali };
                    await CoreMethods.PushPageModel<DGPermeabilitaListPageModel>(data);
                });
            }
        }

        private void LoadDatiGenerali()
        {
            // Wait blocks until the query finishes; a null result marks a pratica with no record
            // yet.
            var tasks = _repository.GetDatiGenerali(_pratica.Id);
            tasks.Wait();
            _datigenerali = tasks.Result;
        }
    }
}
