/*
 * Keeps an observable list of the walls of one room and refills it from the repository each time
 * the page appears. A selection opens the wall page for editing, and the insert command opens it
 * for a new wall. Delete and duplicate ask for confirmation, call the repository and then reload.
 * Init stores the zone and room from an object array, and LoadPareti needs the room's Id, so Init
 * must run before the view appears. EmptyView is recalculated on every load.
 */
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Lists the walls of one room and lets them be added, edited, duplicated or deleted; Init
    /// expects zone and room in that order.
    /// </summary>
    public class PareteListPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();

        public ICommand DeletePareteCommand { get; set; }
        public ICommand DuplicatePareteCommand { get; set; }
        public ObservableCollection<Parete> Pareti { get; private set; }
        public Parete SelectedParete
        {
            get { return _selectedParete; }
            set
            {
                _selectedParete = value;
                // Setting a wall runs the edit command, which reads _selectedParete rather than
                // the command argument, so the field must be stored first.
                if (value != null)
                    EditPareteCommand.Execute(value);
            }
        }
        public bool EmptyView
        {
            get { return _emptyView; }
            set
            {
                // The incoming value is not stored; EmptyView changes only through _emptyView in
                // LoadPareti.
                RaisePropertyChanged("EmptyView");
            }
        }

        Parete _selectedParete;
        Vano _vano;
        Zona _zona;
        bool _emptyView;

        public PareteListPageModel()
        {
            Pareti = new ObservableCollection<Parete>();
            DeletePareteCommand = new Command<Parete>(DeleteParete);
            DuplicatePareteCommand = new Command<Parete>(DuplicateParete);
        }

        public override void Init(object initData)
        {
            object[] data = initData as object[];
            _zona = data[0] as Zona;
            _vano = data[1] as Vano;
        }

        protected override void ViewIsAppearing(object sender, System.EventArgs e)
        {
            // Reloading on every appearance picks up walls added, changed or duplicated on the
            // wall page after it pops back.
            LoadPareti();
            base.ViewIsAppearing(sender, e);
        }

        private void LoadPareti()
        {
            Pareti.Clear();
            var tasks = _repository.GetAllParete(_vano.Id);
            // Blocks until the repository returns. The list is cleared first so that a reload
            // never shows duplicate rows.
            tasks.Wait();
            foreach (var parete in tasks.Result)
                Pareti.Add(parete);
            _emptyView = Pareti.Count == 0;
            RaisePropertyChanged("EmptyView");
        }

        private async void DeleteParete(Parete _parete)
        {
            if (await CoreMethods.DisplayAlert("Eliminazione", "Vuoi eliminare la parete '" + _parete.Descrizione + "'?", "Ok", "Annulla"))
            {
                var tasks = _repository.DeleteParete(_parete);
                tasks.Wait();
                // A positive count reloads from storage; zero or less leaves the list as it is and
                // shows an error.
                if (tasks.Result > 0)
                    LoadPareti();
                else
                    await CoreMethods.DisplayAlert("Errore", "Errore durante l'eliminazione della parete", "Ok");
            }
        }

        private async void DuplicateParete(Parete _parete)
        {
            // The repository stores a copy of the wall with copies of its elements, so the list is
            // read again to show the copy as stored.
            if (await CoreMethods.DisplayAlert("Duplicazione", "Vuoi duplicare la parete '" + _parete.Descrizione + "'?", "Ok", "Annulla"))
            {
                await _repository.DuplicateParete(_parete);
                LoadPareti();
            }
        }

        public ICommand InsertPareteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A null third item tells the wall page to create a new wall.
                    object[] data = new object[] { _zona, _vano, null };
                    await CoreMethods.PushPageModel<ParetePageModel>(data, false, true);
                });
            }
        }

        public ICommand EditPareteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The wall page treats a non-null third slot as an existing wall to edit.
                    object[] data = new object[] { _zona, _vano, _selectedParete };
                    await CoreMethods.PushPageModel<ParetePageModel>(data, false, true);
                });
            }
        }
    }
}
