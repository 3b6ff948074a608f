/*
 * Note reads and writes the Solaio's Note directly. The archive command loads every
 * CaratteristicaSolaio, uses their Caratteristica texts as choices and pushes the pick-list with
 * those choices, a title and this Solaio. That page sets Note and pops, and ReverseInit only has
 * to refresh the binding.
 */
using FreshMvvm;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Edits the note of the Solaio it is given, typed or taken from the CaratteristicaSolaio
    /// archive; the floor page reads the same instance when it shows again.
    /// </summary>
    public class SolaioNotePageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        /// <summary>
        /// This is the caller's instance, not a copy.
        /// </summary>
        public Solaio solaio;

        public string Note
        {
            get { return solaio.Note; }
            set
            {
                // Each edit changes the shared Solaio immediately, with no separate save step on
                // this page.
                solaio.Note = value;
                RaisePropertyChanged("Note");
            }
        }

        public override void Init(object initData)
        {
            solaio = initData as Solaio;
            base.Init(initData);
        }

        public override void ReverseInit(object returnedData)
        {
            // Nothing is copied, because the pick-list wrote into this same Solaio; raising Note
            // is enough for the view to show it.
            RaisePropertyChanged("Note");
        }

        public System.Windows.Input.ICommand GetCaratteristicheSolaioCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    var task = _repository.GetAllCaratteristicaSolaio();
                    // Blocks until the archive has been read, so the choices are complete before
                    // the push.
                    task.Wait();
                    foreach (CaratteristicaSolaio item in task.Result)
                    {
                        values.Add(item.Caratteristica);
                    }
                    // The order matches what the pick-list's Init expects: choices, title, then
                    // Solaio.
                    object[] data = new object[] { values, "Caratteristiche solai", solaio };
                    await CoreMethods.PushPageModel<SolaioNoteCaratteristicheListPageModel>(data, false, true);
                });
            }
        }
    }
}
