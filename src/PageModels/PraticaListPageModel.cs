/*
 * Fills an observable list with every pratica from the repository each time the page appears and
 * keeps EmptyView in step with its count. Selecting a pratica stores it and runs the edit command,
 * which pushes the Progetto page with that pratica. The delete command asks for confirmation and
 * deletes through the repository. On success it removes the item from the list in place instead of
 * reloading.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using RenteTix.Models;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Lists the saved pratiche; a selected one opens its Progetto page.
    /// </summary>
    public class PraticaListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Pratica _selectedPratica;
        private bool _emptyView;

        public PraticaListPageModel()
        {
            Pratiche = new ObservableCollection<Pratica>();
            DeletePraticaCommand = new Command<Pratica>(DeletePratica);
        }

        public ObservableCollection<Pratica> Pratiche { get; private set; }

        public ICommand DeletePraticaCommand { get; set; }

        public Pratica SelectedPratica
        {
            get
            {
                return _selectedPratica;
            }
            set
            {
                _selectedPratica = value;
                if (value != null)
                {
                    // The command ignores its argument and pushes _selectedPratica, which is why
                    // the field is assigned before Execute.
                    EditPraticaCommand.Execute(value);
                }
            }
        }

        public bool EmptyView
        {
            get
            {
                return _emptyView;
            }
            set
            {
                RaisePropertyChanged("EmptyView");
            }
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            LoadPratiche();
            base.ViewIsAppearing(sender, e);
        }

        private void LoadPratiche()
        {
            Pratiche.Clear();
            Task<List<Pratica>> t = _repository.GetAllPratica();
            // Blocks until the repository returns; clearing first keeps each appearance from
            // appending a second copy.
            t.Wait();

            foreach (var pratica in t.Result)
            {
                Pratiche.Add(pratica);
            }
            // Example: with no saved pratiche, Count is 0, so EmptyView becomes true.
            _emptyView = Pratiche.Count == 0;
            RaisePropertyChanged("EmptyView");
        }

        public ICommand EditPraticaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await CoreMethods.PushPageModel<ProgettoPageModel>(_selectedPratica, false, true);
                });
            }
        }

        private async void DeletePratica(Pratica _pratica)
        {
            if (await CoreMethods.DisplayAlert("Eliminazione", "Vuoi eliminare la pratica '" + _pratica.Name + "'?", "Ok", "Annulla"))
            {
                Task<int> t = _repository.DeletePratica(_pratica);
                t.Wait();
                // A positive result counts as success. Remove matches by Equals, so the item must
                // be one that Pratiche holds.
                if (t.Result > 0)
                {
                    Pratiche.Remove(_pratica);
                    _emptyView = Pratiche.Count == 0;
                    RaisePropertyChanged("EmptyView");
                }
                else
                {
                    await CoreMethods.DisplayAlert("Errore", "Errore durante l'eliminazione della pratica", "Ok");
                }
            }
        }
    }
}
