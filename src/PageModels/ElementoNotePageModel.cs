/*
 * Lets the user edit the note of one Elemento passed in through Init, and opens a list of
 * characteristics that match the element's type. The Note getter reads straight from the element,
 * but its setter only stages the text in _note. The staged text reaches the element when the view
 * disappears, through SaveCommand. ReverseInit takes the note from the element a child page
 * returns and stages it the same way. GetCaratteristicheElementoCommand loads characteristic
 * labels from the repository for the element's Tipologia, then pushes a list page modally with the
 * values, a title and the element itself.
 */
using System;
using FreshMvvm;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    public class ElementoNotePageModel : FreshBasePageModel
    {
        /// <summary>
        /// Resolved from the FreshIOC container when the page model is constructed.
        /// </summary>
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public Elemento elemento;
        public string _note;
        /// <summary>
        /// Bound through VisibleGet. Init sets it to true only when the element already has a
        /// Tipologia, because the characteristics list depends on that type.
        /// </summary>
        public bool _isVisible;

        public string Note
        {
            get { return elemento.Note; }
            set {
                _note = value;
            }
        }

        public bool VisibleGet
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                RaisePropertyChanged("VisibleGet");
            }
        }
        

        /// <summary>
        /// initData is expected to be the Elemento to edit. The note is staged from it, so leaving
        /// the page unchanged writes the same text back.
        /// </summary>
        public override void Init(object initData)
        {
            elemento = initData as Elemento;
            _note = elemento.Note;
            _isVisible = elemento.Tipologia != null;
            base.Init(initData);
        }

        public override void ReverseInit(object returnedData)
        {
            // Goes through the Note setter, so the returned note is only staged in _note. The
            // explicit notification makes the view re-read Note, which still returns
            // elemento.Note.
            Note = (returnedData as Elemento).Note;
            RaisePropertyChanged("Note");
        }

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            // Commits the staged note to the element. The element is the instance the caller
            // passed in, so the caller sees the change without any returned data.
            SaveCommand.Execute(_note);
        }

        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                return new Command((value) =>
                {
                    elemento.Note = value as string;
                });
            }
        }

        public System.Windows.Input.ICommand GetCaratteristicheElementoCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    string caratteristiche;
                    object[] data = null;
                    // Each branch blocks on its repository task and copies each Caratteristica
                    // label into values. It then builds the three-item array in the order the list
                    // page reads it: values, title, element. Matching is exact and case-sensitive,
                    // so 'porta' matches no branch and data stays null.
                    if (elemento.Tipologia.Equals("Infisso"))
                    {
                        var task = _repository.GetAllCaratteristicaInfisso();
                        task.Wait();
                        foreach (CaratteristicaInfisso item in task.Result)
                        {
                            values.Add(item.Caratteristica);
                        }
                        caratteristiche = "Caratteristiche infissi";
                        data = new object[] { values, caratteristiche, elemento };
                    }
                    else if (elemento.Tipologia.Equals("Porta"))
                    {
                        var task = _repository.GetAllCaratteristicaPorta();
                        task.Wait();
                        foreach (CaratteristicaPorta item in task.Result)
                        {
                            values.Add(item.Caratteristica);
                        }
                        caratteristiche = "Caratteristiche porte";
                        data = new object[] { values, caratteristiche, elemento };
                    }
                    else if (elemento.Tipologia.Equals("Cassonetto"))
                    {
                        var task = _repository.GetAllCaratteristicaCassonetto();
                        task.Wait();
                        foreach (CaratteristicaCassonetto item in task.Result)
                        {
                            values.Add(item.Caratteristica);
                        }
                        caratteristiche = "Caratteristiche cassonetti";
                        data = new object[] { values, caratteristiche, elemento };
                    }
                    else if (elemento.Tipologia.Equals("Parapetto"))
                    {
                        var task = _repository.GetAllCaratteristicaParete();
                        task.Wait();
                        foreach (CaratteristicaParete item in task.Result)
                        {
                            values.Add(item.Caratteristica);
                        }
                        caratteristiche = "Caratteristiche parepetti";
                        data = new object[] { values, caratteristiche, elemento };
                    }

                    // Pushed modally without animation. data is null when Tipologia matched none
                    // of the four types.
                    await CoreMethods.PushPageModel<ElementoNoteCaratteristicheListPageModel>(data, false, true);
                });
            }
        }

    }


}
