/*
 * Collects the name for a new Pratica and checks it on save. A valid pratica is stored through the
 * repository, and the Progetto page opens with that same instance.
 */
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Creates a new pratica; once saved, its Progetto page takes this page's place.
    /// </summary>
    public class PraticaPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Pratica _pratica;

        public string PraticaName
        {
            get
            {
                return _pratica.Name;
            }
            set
            {
                _pratica.Name = value;
                RaisePropertyChanged();
            }
        }

        public override void Init(object initData)
        {
            // PraticaName reads and writes this instance, so Init must run before the view binds.
            // Each Init starts from an empty Pratica.
            _pratica = new Pratica();
            base.Init(initData);
        }

        public ICommand SaveCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // If IsValid fails, an alert is shown and the command returns, so nothing is
                    // stored and no page is pushed.
                    if (!_pratica.IsValid())
                    {
                        await CoreMethods.DisplayAlert("Errore", "Inserire il nome della pratica", "Ok");
                        return;
                    }
                    await _repository.CreatePratica(_pratica);
                    await CoreMethods.PushPageModel<ProgettoPageModel>(_pratica, false, true);
                    // This runs after the push, so the creation form leaves the stack and going
                    // back from Progetto skips it.
                    CoreMethods.RemoveFromNavigation();
                });
            }
        }
    }
}
