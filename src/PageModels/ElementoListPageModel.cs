/*
 * Lists the Elemento records of one Parete and lets the user add, edit, delete or duplicate them.
 * Init stores the zone, room and wall. The list is reloaded each time the view appears and each
 * time the editor returns. Insert and edit push ElementoPageModel with [zone, room, wall,
 * element], using null for a new element. EmptyView reports whether the list has no rows.
 */
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using System.Collections.Generic;



namespace RenteTix.PageModels
{
    public class ElementoListPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        /// <summary>
        /// Delete and Duplicate are built once in the constructor and take the row's Elemento as
        /// their parameter.
        /// </summary>
        public ICommand DeleteElementoCommand { get; set; }    public ICommand DuplicateElementoCommand { get; set; }
        public ObservableCollection<Elemento> Elementi { get; private set; }
        public Elemento SelectedElemento 
        { 
            get { return _selectedElemento; } 
            set 
            { 
                // The field is assigned before EditElementoCommand runs, because that command
                // reads _selectedElemento rather than its parameter.
                _selectedElemento = value; 
                if (value != null) 
                    EditElementoCommand.Execute(value); 
            } 
        }
        /// <summary>
        /// _emptyView is changed only by LoadElementi and DeleteElemento; the setter only raises
        /// the notification.
        /// </summary>
        public bool EmptyView 
        { 
            get { return _emptyView; } 
            set
            {
                RaisePropertyChanged("EmptyView");
            }
        }

        Elemento _selectedElemento;
        Parete _parete;
        Vano _vano;
        Zona _zona;
        bool _emptyView;

        public ElementoListPageModel()
        {
            Elementi = new ObservableCollection<Elemento>();
            DeleteElementoCommand = new Command<Elemento>(DeleteElemento);             
            DuplicateElementoCommand = new Command<Elemento>(DuplicateElemento); 
        }

        public override void Init(object initData)
        {
            // initData must be [Zona, Vano, Parete]; _parete must be set, because LoadElementi
            // reads its Id.
            object[] data = initData as object[];
            _zona = data[0] as Zona;
            _vano = data[1] as Vano;
            _parete = data[2] as Parete;
        }

        protected override void ViewIsAppearing(object sender, System.EventArgs e)
        {
            LoadElementi();
            base.ViewIsAppearing(sender, e);
        }

        public override void ReverseInit(object returnedData)
        {
            LoadElementi();
            base.ReverseInit(returnedData);
        }

        private void LoadElementi()
        {
            // Clearing first makes a reload replace the rows: with 3 stored elements, a second
            // load still shows 3, not 6.
            Elementi.Clear();
            var tasks = _repository.GetAllElemento(_parete.Id);
            tasks.Wait();
            foreach (var elemento in tasks.Result)
                Elementi.Add(elemento);
            // EmptyView is true only when the wall has zero elements.
            _emptyView = Elementi.Count == 0;
            RaisePropertyChanged("EmptyView");
        }

        private async void DeleteElemento(Elemento _elemento)
        {
            if (await CoreMethods.DisplayAlert("Eliminazione", "Vuoi eliminare l'elemento '" + _elemento.Descrizione + "'?", "Ok", "Annulla"))
            {
                var tasks = _repository.DeleteElemento(_elemento);
                tasks.Wait();
                // A result above zero counts as deleted, and only then is the row removed locally;
                // otherwise the list is unchanged and an error is shown.
                if (tasks.Result > 0)
                {
                    Elementi.Remove(_elemento);
                    _emptyView = Elementi.Count == 0;
                    RaisePropertyChanged("EmptyView");
                }
                else
                    await CoreMethods.DisplayAlert("Errore", "Errore durante l'eliminazione dell'elemento", "Ok");
            }
        }

        private async void DuplicateElemento(Elemento _elemento)
        {
            if (await CoreMethods.DisplayAlert("Duplicazione", "Vuoi duplicare l'elemento '" + _elemento.Descrizione + "'?", "Ok", "Annulla"))
            {
                Elemento el = await _repository.DuplicateElemento(_elemento);
                // The copy is appended to the end of the shown list without a reload.
                Elementi.Add(el);
            }
        }

        public ICommand InsertElementoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The null fourth slot asks the editor for a new element; the edit command
                    // passes the selected one there.
                    object[] data = new object[] { _zona, _vano, _parete, null };
                    await CoreMethods.PushPageModel<ElementoPageModel>(data);
                });
            }
        }

        public ICommand EditElementoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    object[] data = new object[] { _zona, _vano, _parete, _selectedElemento };
                    await CoreMethods.PushPageModel<ElementoPageModel>(data);
                });
            }
        }



    }
}
