/*
 * Binds a text editor to the Note of the Parete passed in as init data and writes every change
 * straight into that instance, so the caller sees it without a save. The archive command builds
 * the list of CaratteristicaParete texts and pushes the pick-list page with the same Parete. When
 * that page pops, ReverseInit only re-raises Note, because the pick-list has already written into
 * the shared instance.
 */
using FreshMvvm;
using Xamarin.Forms;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Edits the note of the Parete it is given, typed or taken from the CaratteristicaParete
    /// archive; the wall page reads the same instance when it shows again.
    /// </summary>
    public class PareteNotePageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public Parete parete;

        public string Note
        {
            get { return parete.Note; }
            set
            {
                parete.Note = value;
                RaisePropertyChanged("Note");
            }
        }

        public override void Init(object initData)
        {
            parete = initData as Parete;
            base.Init(initData);
        }

        public override void ReverseInit(object returnedData)
        {
            RaisePropertyChanged("Note");
        }

        public System.Windows.Input.ICommand GetCaratteristichePareteCommand
        {
            get
            {
                return new Command(async () =>
                {
                    ObservableCollection<string> values = new ObservableCollection<string>();
                    var task = _repository.GetAllCaratteristicaParete();
                    // Blocks until the archive is read, so the list is complete before the
                    // pick-list page opens.
                    task.Wait();
                    foreach (CaratteristicaParete item in task.Result)
                    {
                        values.Add(item.Caratteristica);
                    }
                    object[] data = new object[] { values, "Caratteristiche pareti", parete };
                    await CoreMethods.PushPageModel<PareteNoteCaratteristicheListPageModel>(data, false, true);
                });
            }
        }
    }
}
