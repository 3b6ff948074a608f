/*
 * Keeps Solai in step with the repository. The list is cleared and refilled from GetAllSolaio for
 * the room on every appearance, after a delete that succeeds, and after a duplicate. EmptyView
 * follows the count after each reload. The insert command and a selected floor both push
 * SolaioPageModel with zone, room and either null or that floor. Reloading on reappearance shows
 * any change made there.
 */
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Lists the floors of one room and lets them be added, edited, duplicated or deleted; Init
    /// expects zone and room in that order.
    /// </summary>
    public class SolaioListPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();

        /// <summary>
        /// Both commands are created in the constructor and take the row's Solaio as their
        /// parameter.
        /// </summary>
        public ICommand DeleteSolaioCommand { get; set; }
        public ICommand DuplicateSolaioCommand { get; set; }
        public ObservableCollection<Solaio> Solai { get; private set; }
        public Solaio SelectedSolaio
        {
            get { return _selectedSolaio; }
            set
            {
                // A non-null selection opens the editor at once. EditSolaioCommand ignores its
                // parameter and reads _selectedSolaio, so the field must be set first, as it is
                // here.
                _selectedSolaio = value;
                if (value != null)
                    EditSolaioCommand.Execute(value);
            }
        }
        public bool EmptyView
        {
            get { return _emptyView; }
            // The setter ignores its value and only raises the change event; LoadSolai sets
            // _emptyView directly.
            set
            {
                RaisePropertyChanged("EmptyView");
            }
        }

        Solaio _selectedSolaio;
        Vano _vano;
        Zona _zona;
        bool _emptyView;

        public SolaioListPageModel()
        {
            Solai = new ObservableCollection<Solaio>();
            DeleteSolaioCommand = new Command<Solaio>(DeleteSolaio);
            DuplicateSolaioCommand = new Command<Solaio>(DuplicateSolaio);
        }

        public override void Init(object initData)
        {
            // Reads the array by position: zone at 0, room at 1.
            object[] data = initData as object[];
            _zona = data[0] as Zona;
            _vano = data[1] as Vano;
        }

        protected override void ViewIsAppearing(object sender, System.EventArgs e)
        {
            // Loading here, not in Init, is what refreshes the list after returning from
            // SolaioPageModel.
            LoadSolai();
            base.ViewIsAppearing(sender, e);
        }

        private void LoadSolai()
        {
            // Clearing first keeps a reload from appending copies of rows already shown.
            Solai.Clear();
            var tasks = _repository.GetAllSolaio(_vano.Id);
            tasks.Wait();
            foreach (var solaio in tasks.Result)
                Solai.Add(solaio);
            _emptyView = Solai.Count == 0;
            RaisePropertyChanged("EmptyView");
        }

        private async void DeleteSolaio(Solaio _solaio)
        {
            if (await CoreMethods.DisplayAlert("Eliminazione", "Vuoi eliminare il solaio '" + _solaio.Descrizione + "'?", "Ok", "Annulla"))
            {
                var tasks = _repository.DeleteSolaio(_solaio);
                tasks.Wait();
                // An int result above zero counts as success and the list is read again. Zero or
                // less shows an error alert and leaves the list unchanged.
                if (tasks.Result > 0)
                    LoadSolai();
                else
                    await CoreMethods.DisplayAlert("Errore", "Errore durante l'eliminazione del solaio", "Ok");
            }
        }

        private async void DuplicateSolaio(Solaio _solaio)
        {
            // The list is read again to show the copy as stored.
            if (await CoreMethods.DisplayAlert("Duplicazione", "Vuoi duplicare il solaio '" + _solaio.Descrizione + "'?", "Ok", "Annulla"))
            {
                await _repository.DuplicateSolaio(_solaio);
                LoadSolai();
            }
        }

        public ICommand InsertSolaioCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A null third item tells the floor page to create a new floor.
                    object[] data = new object[] { _zona, _vano, null };
                    await CoreMethods.PushPageModel<SolaioPageModel>(data, false, true);
                });
            }
        }

        public ICommand EditSolaioCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The floor picked through SelectedSolaio goes as the third item, so the floor
                    // page edits it instead of creating a new one.
                    object[] data = new object[] { _zona, _vano, _selectedSolaio };
                    await CoreMethods.PushPageModel<SolaioPageModel>(data, false, true);
                });
            }
        }
    }
}
