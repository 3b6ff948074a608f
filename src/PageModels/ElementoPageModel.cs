/*
 * Creates or edits one Elemento belonging to a Parete within a Vano and a Zona, and saves it
 * through the repository whenever the view disappears. Init receives the zone, vano, wall and an
 * optional element. It stamps the element with their ids, so a new element is linked to its
 * parents before its first save. Each bound property reads and writes the element directly and
 * raises its own change notification. Choosing a type and editing the note happen on child pages
 * that receive this same element. A type choice comes back through ReverseInit, and note edits are
 * re-read when the view reappears.
 */
using System;
using FreshMvvm;
using RenteTix.Models;
using Xamarin.Forms;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class ElementoPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Zona _zona;
        private Vano _vano;
        private Parete _parete;
        private Elemento _elemento;

        public string ElementoDescrizione
        {
            get { return _elemento.Descrizione; }
            set
            {
                _elemento.Descrizione = value;
                RaisePropertyChanged("ElementoDescrizione");
            }
        }

        public string ElementoTipologia
        {
            get { return _elemento.Tipologia; }
            set
            {
                _elemento.Tipologia = value;
                RaisePropertyChanged("ElementoTipologia");
            }
        }
        public string ElementoLunghezza
        {
            get { return _elemento.Lunghezza; }
            set
            {
                _elemento.Lunghezza = value;
                RaisePropertyChanged("ElementoLunghezza");
            }
        }
        public string ElementoAltezza
        {
            get { return _elemento.Altezza; }
            set
            {
                _elemento.Altezza = value;
                RaisePropertyChanged("ElementoAltezza");
            }
        }
        public int ElementoSpessore
        {
            get { return _elemento.Spessore; }
            set
            {
                _elemento.Spessore = value;
                RaisePropertyChanged("ElementoSpessore");
            }
        }
        public string ElementoNote
        {
            get { return _elemento.Note; }
            set
            {
                _elemento.Note = value;
                RaisePropertyChanged("ElementoNote");
            }
        }

        /// <summary>
        /// Breadcrumb text built from the three parents. For example, descriptions A and B with
        /// DescrizioneComplessa C give 'A / B / C'. The setter stores nothing and only asks the
        /// view to re-read the text.
        /// </summary>
        public string ZonaVanoPareteDescrizione
        {
            get { return _zona.Descrizione + " / " + _vano.Descrizione + " / " + _parete.DescrizioneComplessa; }
            set
            {
                RaisePropertyChanged("ZonaVanoPareteDescrizione");
            }
        }

        public override void Init(object initData)
        {
            // initData must be a four-item array in the order Zona, Vano, Parete, Elemento. The
            // fourth item may be null to start a new element.
            object[] data = initData as object[];
            _zona = data[0] as Zona;
            _vano = data[1] as Vano;
            _parete = data[2] as Parete;
            _elemento = data[3] as Elemento;
            if(_elemento == null)
            {
                _elemento = new Elemento();
            }
            // Foreign keys are copied from the parents on every Init, so an existing element is
            // also relinked to the parents passed in.
            _elemento.PraticaId = _zona.PraticaId;
            _elemento.ZonaId = _zona.Id;
            _elemento.VanoId = _vano.Id;
            _elemento.PareteId = _parete.Id;

            base.Init(initData);

            // Tells the view to read every field of the element that is now loaded or newly
            // created.
            RaisePropertyChanged("ElementoDescrizione");
            RaisePropertyChanged("ElementoTipologia");
            RaisePropertyChanged("ElementoLunghezza");
            RaisePropertyChanged("ElementoAltezza");
            RaisePropertyChanged("ElementoSpessore");
            RaisePropertyChanged("ElementoNote");
        }

        public override void ReverseInit(object returnedData)
        {
            // returnedData is expected to be an Elemento, normally this same instance popped back
            // by the type list page. Only Tipologia and Note are copied.
            _elemento.Tipologia = (returnedData as Elemento).Tipologia;
            _elemento.Note = (returnedData as Elemento).Note;

            RaisePropertyChanged("ElementoTipologia");
            // A null or empty description falls back to the chosen type. For example, Descrizione
            // '' with Tipologia 'Porta' gives Descrizione 'Porta'. A description the user already
            // typed is kept.
            if (object.Equals(null, _elemento.Descrizione) || _elemento.Descrizione.Equals(""))
            {
                _elemento.Descrizione = _elemento.Tipologia;
                RaisePropertyChanged("ElementoDescrizione");
            }
        }


        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // The note page writes into this same element instance, so the note is re-read on
            // return.
            RaisePropertyChanged("ElementoNote");
            base.ViewIsAppearing(sender, e);
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Saves on every disappearance, so the element is written without an explicit save
            // action. Execute starts the async lambda, so this method returns before
            // CreateElemento completes.
            SaveCommand.Execute(null);
        }

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await _repository.CreateElemento(_elemento);
                    
                });
            }
        }

        public System.Windows.Input.ICommand SelectTipologiaCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The four type names offered. ElementoNotePageModel's characteristics command
                    // recognises exactly these strings, so renaming one here needs the same change
                    // there.
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    values.Add("Infisso");
                    values.Add("Porta");
                    values.Add("Cassonetto");
                    values.Add("Parapetto");
                    string text = "Tipologia di elemento";
                    // The three-item layout that ElementoTipologiaListPageModel.Init reads:
                    // values, title, element.
                    object[] objects = new object[] { values, text, _elemento };
                    await CoreMethods.PushPageModel<ElementoTipologiaListPageModel>(objects, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand InsertNoteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Passes the element instance itself to the note page, so edits made there
                    // land on _elemento.
                    await CoreMethods.PushPageModel<ElementoNotePageModel>(_elemento, false, true);
                });
            }
        }
    }
}
