/*
 * FreshMvvm page model exposing one command per Caratteristica table. Each command reads every row
 * of its table from the Repository, copies the Caratteristica strings into a new
 * ObservableCollection, and pushes ArchivioListPageModel with that list and a title. The
 * two-element array must keep the order that ArchivioListPageModel.Init reads: collection first,
 * title second.
 */
using FreshMvvm;
using System;
using System.Collections.ObjectModel;
using RenteTix.Models;

namespace RenteTix.PageModels
{
    public class OpzioniPageModel : FreshBasePageModel
    {
        /// <summary>
        /// Resolved when the page model is constructed, so Repository must already be registered in
        /// FreshIOC.
        /// </summary>
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        public System.Windows.Input.ICommand CaratteristichePortaCommand
        {
            // Each read of the property builds a new Command instance.
            get
            {
                return new Xamarin.Forms.Command(async () =>
                {
                    var collection = new ObservableCollection<string>();
                    var ts = _repository.GetAllCaratteristicaPorta();
                    // Blocks until the query completes; the list keeps the order of the returned
                    // rows.
                    ts.Wait();
                    foreach (CaratteristicaPorta c in ts.Result)
                        collection.Add(c.Caratteristica);
                    // Pushed non-modal and animated; the array order matches
                    // ArchivioListPageModel.Init.
                    await CoreMethods.PushPageModel<ArchivioListPageModel>(new object[2] { collection, "Caratteristiche porte" }, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand CaratteristicheInfissoCommand
        {
            get
            {
                // Same flow as the porta command, over CaratteristicaInfisso rows.
                return new Xamarin.Forms.Command(async () =>
                {
                    var collection = new ObservableCollection<string>();
                    var ts = _repository.GetAllCaratteristicaInfisso();
                    ts.Wait();
                    foreach (CaratteristicaInfisso c in ts.Result)
                        collection.Add(c.Caratteristica);
                    await CoreMethods.PushPageModel<ArchivioListPageModel>(new object[2] { collection, "Caratteristiche infissi" }, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand CaratteristicheCassonettoCommand
        {
            get
            {
                // Same flow as the porta command, over CaratteristicaCassonetto rows.
                return new Xamarin.Forms.Command(async () =>
                {
                    var collection = new ObservableCollection<string>();
                    var ts = _repository.GetAllCaratteristicaCassonetto();
                    ts.Wait();
                    foreach (CaratteristicaCassonetto c in ts.Result)
                        collection.Add(c.Caratteristica);
                    await CoreMethods.PushPageModel<ArchivioListPageModel>(new object[2] { collection, "Caratteristiche cassonetti" }, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand CaratteristichePareteCommand
        {
            get
            {
                // Same flow as the porta command, over CaratteristicaParete rows.
                return new Xamarin.Forms.Command(async () =>
                {
                    var collection = new ObservableCollection<string>();
                    var ts = _repository.GetAllCaratteristicaParete();
                    ts.Wait();
                    foreach (CaratteristicaParete c in ts.Result)
                        collection.Add(c.Caratteristica);
                    await CoreMethods.PushPageModel<ArchivioListPageModel>(new object[2] { collection, "Caratteristiche pareti" }, false, true);
                });
            }
        }

        public System.Windows.Input.ICommand CaratteristicheSolaioCommand
        {
            get
            {
                // Same flow as the porta command, over CaratteristicaSolaio rows.
                return new Xamarin.Forms.Command(async () =>
                {
                    var collection = new ObservableCollection<string>();
                    var ts = _repository.GetAllCaratteristicaSolaio();
                    ts.Wait();
                    foreach (CaratteristicaSolaio c in ts.Result)
                        collection.Add(c.Caratteristica);
                    await CoreMethods.PushPageModel<ArchivioListPageModel>(new object[2] { collection, "Caratteristiche solaio" }, false, true);
                });
            }
        }

    }
}
