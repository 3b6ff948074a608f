/*
 * Edits the CapacitaTermica record of one Zona. Init loads the stored record synchronously,
 * creates an empty one if none exists, and stamps it with the zone and pratica ids. Each Select
 * command pushes a picker with a fixed list of choices, a caption and this same record. The picker
 * writes the chosen string into the record and pops it back, and ReverseInit copies the four
 * fields and raises notifications so the bound view refreshes. Each time the view disappears,
 * SaveCommand passes the record to CreateCapacitaTermica.
 */
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using Plugin.Settings;


namespace RenteTix.PageModels
{
    public class CapacitaTermicaPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        private Zona _zona;
        private CapacitaTermica _capacitaTermica;

        /// <summary>
        /// These four properties read and write straight through _capacitaTermica, so they throw if
        /// read before Init has set it.
        /// </summary>
        public string CapacitaTermicaTipologiaParetiEsterne { get { return _capacitaTermica.TipologiaParetiEsterne; } set { _capacitaTermica.TipologiaParetiEsterne = value; RaisePropertyChanged("CapacitaTermicaTipologiaParetiEsterne"); } }
        public string CapacitaTermicaPosizionamentoIsolamento { get { return _capacitaTermica.PosizionamentoIsolamento; } set { _capacitaTermica.PosizionamentoIsolamento = value; RaisePropertyChanged("CapacitaTermicaPosizionamentoIsolamento"); } }
        public string CapacitaTermicaMaterialeIntonaciParetiEsterne { get { return _capacitaTermica.MaterialeIntonaciParetiEsterne; } set { _capacitaTermica.MaterialeIntonaciParetiEsterne = value; RaisePropertyChanged("CapacitaTermicaMaterialeIntonaciParetiEsterne"); } }
        public string CapacitaTermicaMaterialePavimenti { get { return _capacitaTermica.MaterialePavimenti; } set { _capacitaTermica.MaterialePavimenti = value; RaisePropertyChanged("CapacitaTermicaMaterialePavimenti"); } }

        public override void Init(object initData)
        {
            // initData must be a Zona; otherwise _zona is null and LoadCapacitaTermica throws on
            // _zona.Id.
            _zona = initData as Zona;
            LoadCapacitaTermica();

            base.Init(initData);

            // A null result means the zone has no stored record yet, so an empty one is started.
            if (_capacitaTermica == null)
            {
                _capacitaTermica = new CapacitaTermica();
            }

            // The ids are stamped on both loaded and new records, so the record saved later is
            // always tied to this zone and its pratica.
            _capacitaTermica.ZonaId = _zona.Id;
            _capacitaTermica.PraticaId = _zona.PraticaId;

            base.Init(initData);
            // Notifications are raised by hand because the record was replaced without going
            // through the property setters.
            RaisePropertyChanged("CapacitaTermicaTipologiaParetiEsterne");
            RaisePropertyChanged("CapacitaTermicaPosizionamentoIsolamento");
            RaisePropertyChanged("CapacitaTermicaMaterialeIntonaciParetiEsterne");
            RaisePropertyChanged("CapacitaTermicaMaterialePavimenti");
        }

        public override void ReverseInit(object returnedData)
        {
            // returnedData must be a CapacitaTermica; each line casts it again and throws if it is
            // null.
            _capacitaTermica.TipologiaParetiEsterne = (returnedData as CapacitaTermica).TipologiaParetiEsterne;
            _capacitaTermica.PosizionamentoIsolamento = (returnedData as CapacitaTermica).PosizionamentoIsolamento;
            _capacitaTermica.MaterialeIntonaciParetiEsterne = (returnedData as CapacitaTermica).MaterialeIntonaciParetiEsterne;
            _capacitaTermica.MaterialePavimenti = (returnedData as CapacitaTermica).MaterialePavimenti;
            RaisePropertyChanged("CapacitaTermicaTipologiaParetiEsterne");
            RaisePropertyChanged("CapacitaTermicaPosizionamentoIsolamento");
            RaisePropertyChanged("CapacitaTermicaMaterialeIntonaciParetiEsterne");
            RaisePropertyChanged("CapacitaTermicaMaterialePavimenti");
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            // Execute does not wait for the async save to finish, so the view may leave before the
            // write completes.
            SaveCommand.Execute(null);
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _repository.CreateCapacitaTermica(_capacitaTermica);
                });
            }
        }

        public ICommand SelectTipologiaParetiEsterneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The list order here is the order the picker shows, and the chosen string is
                    // what gets stored.
                    ObservableCollection<string> values = new ObservableCollection<string>{ "Leggere/Blocchi",
                                                                                     "Medie",
                                                                                     "Pesanti"};
                    string text = "Tipologia di pareti esterne";
                    // The array order [choices, caption, record] must match what the picker's Init
                    // reads.
                    object[] data = new object[] { values, text, _capacitaTermica };
                    await CoreMethods.PushPageModel<CTTipologiaParetiListPageModel>(data);
                });
            }
        }

        public ICommand SelectPosizionamentoIsolamentoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Two choices: "Interno" and "Assente/Esterno".
                    ObservableCollection<string> values = new ObservableCollection<string>{ "Interno",
                                                                                     "Assente/Esterno"};
                    string text = "Posizionamento isolamento";
                    object[] data = new object[] { values, text, _capacitaTermica };
                    await CoreMethods.PushPageModel<CTPosizionamentoIsolamentoListPageModel>(data);
                });
            }
        }

        public ICommand SelectMaterialeIntonaciParetiEsterneCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>{ "Gesso",
                                                                                     "Malta"};
                    string text = "Materiale intonaci per pareti esterne";
                    object[] data = new object[] { values, text, _capacitaTermica };
                    await CoreMethods.PushPageModel<CTMaterialeIntonaciParetiEsterneListPageModel>(data);
                });
            }
        }

        public ICommand SelectMaterialePavimentiCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>{ "Tessile",
                                                                                     "Legno",
                                                                                     "Piastrelle"};
                    string text = "Materiale pavimenti";
                    object[] data = new object[] { values, text, _capacitaTermica };
                    await CoreMethods.PushPageModel<CTMaterialePavimentiListPageModel>(data);
                });
            }
        }

        private void LoadCapacitaTermica()
        {
            // Wait blocks until the repository returns, and a failure surfaces as an
            // AggregateException; the result is null when no record exists, as Init expects.
            var tasks = _repository.GetCapacitaTermica(_zona.Id);
            tasks.Wait();
            _capacitaTermica = tasks.Result;
        }
    }
}
