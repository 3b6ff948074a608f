/*
 * Edits one Vano within a Zona and shows comma-separated previews of the Solaio and Parete records
 * attached to it. Init unpacks [zona, vano], creates a Vano when none is given, and stamps it with
 * the zone and pratica ids. Each time the view appears, both previews are rebuilt from the
 * repository using the Vano's Id. Leaving the view saves through CreateVano, and the Solai and
 * Pareti commands also save first when the Vano has no Id yet.
 */
using System;
using System.Collections.Generic;
using FreshMvvm;
using RenteTix.Models;
using System.Windows.Input;
using Xamarin.Forms;
using System.Threading.Tasks;

namespace RenteTix.PageModels
{
    public class VanoPageModel : FreshBasePageModel
    {
        Repository _repository = FreshIOC.Container.Resolve<Repository>();

        private Zona _zona;
        private Vano _vano;

        /// <summary>
        /// Written both by the preview builders and by ViewIsAppearing; read by the two preview
        /// properties.
        /// </summary>
        string _previewSolai;
        string _previewPareti;

        public string VanoDescrizione
        {
            get
            {
                return _vano.Descrizione;
            }
            set
            {
                _vano.Descrizione = value;
                RaisePropertyChanged();
            }
        }

        public string VanoSuperficieUtile
        {
            get
            {
                return _vano.SuperficieUtile;
            }
            set
            {
                _vano.SuperficieUtile = value;
                RaisePropertyChanged();
            }
        }

        public string VanoAltezzaMedia
        {
            get
            { 
                return _vano.AltezzaMedia;
            }
            set
            {
                _vano.AltezzaMedia = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Writes into the Zona object passed in by the caller, so a change here is visible on that
        /// shared instance.
        /// </summary>
        public string ZonaDescrizione 
        {
            get
            {
                return _zona.Descrizione;
            }
            set
            {
                _zona.Descrizione = value;
                RaisePropertyChanged();
            }
         }

        public string VanoSolaiPreview
        {
            get
            {
                return _previewSolai;
            }
            set
            {
                _previewSolai = value;
                RaisePropertyChanged();
            }

        }

        public string VanoParetiPreview
        {
            get
            {
                return _previewPareti;
            }
            set
            {
                _previewPareti = value;
                RaisePropertyChanged();
            }
        }


        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // The builders assign the backing fields rather than the properties, so the two
            // notifications are raised here by hand.
            _previewSolai = previewSolai(_vano.Id);
            _previewPareti = previewPareti(_vano.Id);
            RaisePropertyChanged("VanoSolaiPreview");
            RaisePropertyChanged("VanoParetiPreview");
            base.ViewIsAppearing(sender, e);
        }


        public override void Init(object initData)
        {
            // Expects an object array with a non-null Zona at index 0 and either a Vano or null at
            // index 1.
            object[] data = initData as object[];
            _zona = data[0] as Zona;
            _vano = data[1] as Vano;
            if (_vano == null)
            {
                // The list page passes null for a new room, so a fresh Vano is created here and
                // only linked to the zone below.
                _vano = new Vano();
            }
            _vano.ZonaId = _zona.Id;
            _vano.PraticaId = _zona.PraticaId;

            base.Init(initData);
            RaisePropertyChanged("VanoDescrizione");
            RaisePropertyChanged("VanoSuperficieUtile");
            RaisePropertyChanged("VanoAltezzaMedia");
        }

        protected override void ViewIsDisappearing(object sender, System.EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            SaveCommand.Execute(null);
        }



        /// <summary>
        /// Blocks on GetAllSolaio and joins the descriptions with ", " between items only. The
        /// counter stops a separator after the last item, so A, B, C gives "A, B, C", one item
        /// gives just its description, and none gives the placeholder text. The result is also
        /// stored in _previewSolai.
        /// </summary>
        private string previewSolai(int? vanoId)
        {
            Task<List<Solaio>> t = _repository.GetAllSolaio(vanoId);
            t.Wait();
            int size = t.Result.Count;

            if (size == 0)
            {
                _previewSolai = "Nessun solaio inserito";
            }
            else
            {
                _previewSolai = "";
            }
            int counter = 0;
            foreach (var solaio in t.Result)
            {
                counter++;
                _previewSolai += solaio.Descrizione;
                if (counter != size)
                {
                    _previewSolai += ", ";
                }
            }


            return _previewSolai;
        }


        private string previewPareti(int? vanoId)
        {
            Task<List<Parete>> t = _repository.GetAllParete(vanoId);
            t.Wait();
            // Same joining rule as previewSolai, using each Parete's DescrizioneComplessa and its
            // own placeholder text.
            int size = t.Result.Count;

            if (size == 0)
            {
                _previewPareti = "Nessuna parete inserita";
            }
            else
            {
                _previewPareti = "";
            }
            int counter = 0;
            foreach (var parete in t.Result)
            {
                counter++;
                _previewPareti += parete.DescrizioneComplessa;
                if (counter != size)
                {
                    _previewPareti += ", ";
                }
            }


            return _previewPareti;
        }

        //IMPLEMENTAZIONE COMANDI SEGUENTI
        public ICommand SaveCommand
        {
            get
            {
                // Execute returns at the first await, so ViewIsDisappearing does not wait for
                // CreateVano to finish.
                return new Command(async () =>
                {
                    await _repository.CreateVano(_vano);
                });
            }
        }

        public ICommand SolaiCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // A Vano without an Id is saved first, and the await finishes before the
                    // Solaio list is pushed with [zona, vano].
                    if (!_vano.Id.HasValue)
                    {
                        await _repository.CreateVano(_vano);


                    }
                    object[] solaioData = { _zona, _vano };
                    await CoreMethods.PushPageModel<SolaioListPageModel>(solaioData, false, true);
                });
            }
        }


        public ICommand ParetiCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // Same save-first step as SolaiCommand before the Parete list opens.
                    if (!_vano.Id.HasValue)
                    {
                        await _repository.CreateVano(_vano);
                    }
                    object[] pareteData = { _zona, _vano };
                    await CoreMethods.PushPageModel<PareteListPageModel>(pareteData, false, true);
                });
            }
        }


    }
}
