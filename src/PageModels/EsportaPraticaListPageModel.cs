/*
 * Lists every stored Pratica and, after the user confirms, exports the tapped one to a remote
 * portal. Init receives the code string obtained at login, which is sent with each export. Tapping
 * a row sets SelectedPratica, whose setter runs EsportaCommand. ExportAsync then reads the whole
 * practice tree from the repository, attaches it to the selected Pratica and serialises it to JSON
 * with Newtonsoft.Json. It posts the JSON as a form and reports the outcome in an alert, where
 * success means only a 2xx HTTP status.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using FreshMvvm;
using Xamarin.Forms;
using System.Collections.ObjectModel;
using RenteTix.Models;
using System.Net.Http;

namespace RenteTix.PageModels
{
    public class EsportaPraticaListPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();

        public ObservableCollection<Pratica> Pratiche { get; private set; }

        private Pratica _selectedPratica;

        /// <summary>
        /// The code returned by the login request, posted as the codicegiuditta form field.
        /// </summary>
        private String _codicegiuditta;

        public EsportaPraticaListPageModel()
        {
            Pratiche = new ObservableCollection<Pratica>();
        }

        public Pratica SelectedPratica
        {
            get { return _selectedPratica; }
            set
            {
                _selectedPratica = value;
                // A null value is ignored, so clearing the selection does not start an export. The
                // setter stores the Pratica before running the command, and ExportAsync relies on
                // that stored value.
                if (value != null)
                {
                    EsportaCommand.Execute(value);
                }
            }
        }

        public override void Init(object initData)
        {
            _codicegiuditta = initData as String;
        }

        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // Reloaded each time the view appears, so the list reflects the repository's current
            // practices.
            LoadPratiche();
            base.ViewIsAppearing(sender, e);
        }

        public System.Windows.Input.ICommand EsportaCommand
        {
            get
            {
                return new Command(async (pratica) =>
                {
                    if (await CoreMethods.DisplayAlert("Esportazione", "Esportare la pratica selezionata?", "Si", "No"))
                    {
                        await ExportAsync((pratica as Pratica).Id);
                    }
                });
            }
        }

        private void LoadPratiche()
        {
            // Cleared first so that repeated appearances do not duplicate rows. The repository
            // call is waited on synchronously.
            Pratiche.Clear();
            var task = _repository.GetAllPratica();
            task.Wait();
            foreach (var item in task.Result)
            {
                Pratiche.Add(item);
            }
        }

        /// <summary>
        /// Builds the full object graph on _selectedPratica, which must already be the Pratica
        /// whose Id is PraticaId. Each repository call is waited on in turn, so loading is
        /// sequential. The order is practice data first; then per zone its CapacitaTermica,
        /// Regolazione, Emissione, Ventilazione and Vano list; per Vano its Solaio and Parete
        /// lists; and per Parete its Elemento list. Lists are recreated on each run, so a second
        /// export does not append to the first.
        /// </summary>
        private async Task ExportAsync(int? PraticaId)
        {
            //Dati Generali
            var datiGeneraliTask = _repository.GetDatiGenerali(PraticaId);
            datiGeneraliTask.Wait();
            _selectedPratica.datiGenerali = datiGeneraliTask.Result;

            //Lista Zone
            var zonaTask = _repository.GetAllZona(PraticaId);
            zonaTask.Wait();
            _selectedPratica.ZonaList = new List<Zona>();
            foreach(var itemZona in zonaTask.Result)
            {
                var task = _repository.GetCapacitaTermica(itemZona.Id);
                task.Wait();
                itemZona.CapacitaTermica = task.Result;
                var regolazioneTask = _repository.GetRegolazione(itemZona.Id);
                regolazioneTask.Wait();
                itemZona.Regolazione = regolazioneTask.Result;
                var emissioneTask = _repository.GetEmissione(itemZona.Id);
                emissioneTask.Wait();
                itemZona.Emissione = emissioneTask.Result;
                var ventilazioneTask = _repository.GetVentilazione(itemZona.Id);
                ventilazioneTask.Wait();
                itemZona.Ventilazione = ventilazioneTask.Result;

                //Lista vani del'itemZona
                var vanoTask = _repository.GetAllVano(itemZona.Id);
                vanoTask.Wait();
                itemZona.VanoList = new List<Vano>();
                
                foreach (var itemVano in vanoTask.Result)
                {
                    //Lista SolaiList
                    var solaioTask = _repository.GetAllSolaio(itemVano.Id);
                    solaioTask.Wait();
                    itemVano.SolaioList = new List<Solaio>();
                    foreach (var itemSolaio in solaioTask.Result)
                    {
                        itemVano.SolaioList.Add(itemSolaio); //aggiungo itemSolaio al itemVano
                    }
                    //Lista pareti del vano
                    var pareteTask = _repository.GetAllParete(itemVano.Id); 
                    pareteTask.Wait();
                    itemVano.PareteList = new List<Parete>();
                    foreach (var itemParete in pareteTask.Result)
                    {
                        //Lista elementi della singola parete
                        var elementoTask = _repository.GetAllElemento(itemParete.Id);
                        elementoTask.Wait();
                        itemParete.ElementoList = new List<Elemento>();
                        foreach (var itemElemento in elementoTask.Result)
                        {
                            itemParete.ElementoList.Add(itemElemento); //aggiungo itemElemento alla itemParete
                        }
                        itemVano.PareteList.Add(itemParete); //aggiungo itemParete al itemVano
                    }
                    itemZona.VanoList.Add(itemVano); //aggiungo itemVano al itemZona
                }
                _selectedPratica.ZonaList.Add(itemZona); //aggiungo itemZona alla pratica
            }

            //Lista Zone Confinanti della pratica
            var zonaConfinanteTask = _repository.GetAllZonaConfinante(PraticaId); 
            zonaConfinanteTask.Wait();
            // Zone confinanti are read per practice rather than per zone, so they are attached to
            // the Pratica after the zone loop.
            _selectedPratica.ZonaConfinanteList = zonaConfinanteTask.Result;

            // Serialises the whole graph built above into a single JSON string.
            string jsonObject = Newtonsoft.Json.JsonConvert.SerializeObject(_selectedPratica);

            var client = new HttpClient();
            string url = "https://www.survey-portal.example/api/insertsopralluogo.aspx";
            url = ServerAddress.Apply(url, "RENTETIX_PORTAL_URL");
            // string.Format with an empty argument fills any {0} placeholder in the address with
            // nothing.
            var uri = new Uri(string.Format(url, string.Empty));

            // Three form fields are sent URL-encoded: the login code, the practice name and the
            // JSON graph.
            var postData = new List<KeyValuePair<string, string>>();
            postData.Add(new KeyValuePair<string, string>("codicegiuditta", _codicegiuditta));
            postData.Add(new KeyValuePair<string, string>("pratica", _selectedPratica.Name));
            postData.Add(new KeyValuePair<string, string>("sopralluogo", jsonObject));
            HttpContent content = new FormUrlEncodedContent(postData);

            bool esportato;
            try
            {
                // Any non-2xx status, and any exception thrown by the request, both end as a
                // failed export.
                esportato = (await client.PostAsync(uri, content)).IsSuccessStatusCode;
            }
            catch (Exception)
            {
                esportato = false;
            }
            if (esportato)
            {
                await CoreMethods.DisplayAlert("Esportazione", "Sopralluogo esportato con successo!", "Ok");
            }
            else
            {
                await CoreMethods.DisplayAlert("Esportazione", "Problema durante l'esportazione della pratica!", "Ok");
            }
        }

    }
}
