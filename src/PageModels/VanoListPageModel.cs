/*
 * Lists the Vano records of one Zona and reloads them from the repository each time the page
 * appears or a child page returns. An EmptyView flag stays true while the list is empty. Selecting
 * an item opens VanoPageModel with [zona, vano]; InsertVanoCommand opens it with [zona, null].
 * Deleting asks for confirmation, deletes through the repository and removes the item locally when
 * at least one row was affected.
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
    public class VanoListPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Vano _selectedVano;
        private Zona _zona;
        /// <summary>
        /// Written only by LoadVani and DeleteVano; the EmptyView setter ignores its value.
        /// </summary>
        private bool _emptyView;

        public VanoListPageModel()
        {
            Vani = new ObservableCollection<Vano>();
            // Typed as Command<Vano>, so the view must bind a Vano as the command parameter.
            DeleteVanoCommand = new Command<Vano>(DeleteVano);
        }

        public ObservableCollection<Vano> Vani { get; private set; }

        public ICommand DeleteVanoCommand { get; set; }

        public Vano SelectedVano
        {
            get
            {
                return _selectedVano;
            }
            set
            {
                // Stored before EditVanoCommand runs because that command reads _selectedVano, not
                // its parameter.
                _selectedVano = value;
                if (value != null)
                {
                    EditVanoCommand.Execute(value);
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

        public override void Init(object initData)
        {
            // initData must be a Zona; LoadVani reads _zona.Id and throws if it is null.
            _zona = initData as Zona;
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            LoadVani();
            base.ViewIsAppearing(sender, e);
        }


        public override void ReverseInit(object returnedData)
        {
            LoadVani();
            base.ReverseInit(returnedData);
        }

        private void LoadVani()
        {
            // The list is cleared first and then filled while the thread blocks on GetAllVano, so
            // it holds exactly the stored rows for this zone.
            Vani.Clear();
            Task<List<Vano>> t = _repository.GetAllVano(_zona.Id);
            t.Wait();

            foreach (var vano in t.Result)
            {
                Vani.Add(vano);
            }
            // Recomputed after every reload, so a zone with no rooms shows the empty view.
            _emptyView = Vani.Count == 0;
            RaisePropertyChanged("EmptyView");
        }


        /*
         * Implementazione comandi
         */
        public ICommand InsertVanoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The null second entry makes VanoPageModel.Init create a new Vano.
                    object[] vanoData = {_zona, null};
                    await CoreMethods.PushPageModel<PageModels.VanoPageModel>(vanoData, false, true);
                });
            }
        }

        public ICommand EditVanoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    object[] vanoData = { _zona, _selectedVano };
                    await CoreMethods.PushPageModel<PageModels.VanoPageModel>(vanoData, false, true);
                });
            }
        }

        /*
         * Implementazione comandi metodi
         */
        private async void DeleteVano(Vano _vano)
        {
            // DisplayAlert returns true only for the "Ok" button; "Annulla" leaves the list
            // untouched.
            if (await CoreMethods.DisplayAlert("Eliminazione", "Vuoi eliminare l'elemento '" + _vano.Descrizione + "'?", "Ok", "Annulla"))
            {
                Task<int> t = _repository.DeleteVano(_vano);
                t.Wait();
                // The delete result is treated as a row count: above 0 removes the same instance
                // from the list, and 0 shows an error and keeps the item.
                if (t.Result > 0)
                {
                    Vani.Remove(_vano);
                    _emptyView = Vani.Count == 0;
                    RaisePropertyChanged("EmptyView");
                }
                else
                {
                    await CoreMethods.DisplayAlert("Errore", "Errore durante l'eliminazione dell'elemento", "Ok");
                }
            }
        }
    }
}
