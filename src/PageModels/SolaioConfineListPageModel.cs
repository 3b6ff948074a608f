using FreshMvvm;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Picks what a floor borders: another zone of the pratica ("Z") or one of its neighbouring
    /// zones ("ZC"); it writes the choice into the Solaio it was given and pops that Solaio back.
    /// </summary>
    public class SolaioConfineListPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public Solaio solaio;

        public SolaioConfineListPageModel()
        {
            Zone = new ObservableCollection<Zona>();
            ZoneConfinanti = new ObservableCollection<ZonaConfinante>();
        }

        public ObservableCollection<Zona> Zone { get; private set; }

        public ObservableCollection<ZonaConfinante> ZoneConfinanti { get; private set; }

        public Zona SelectZonaConfine
        {
            get { return null; }
            set
            {
                if (value != null)
                    Select("Z", value.Id);
            }
        }

        public ZonaConfinante SelectZonaConfinanteConfine
        {
            get { return null; }
            set
            {
                if (value != null)
                    Select("ZC", value.Id);
            }
        }

        /// <summary>
        /// Lists the pratica's zones other than the floor's own and its neighbouring zones.
        /// </summary>
        public override void Init(object initData)
        {
            solaio = initData as Solaio;
            var zone = _repository.GetAllZonaConfine(solaio.PraticaId, solaio.ZonaId);
            zone.Wait();
            foreach (var zona in zone.Result)
                Zone.Add(zona);
            var zoneConfinanti = _repository.GetAllZonaConfinante(solaio.PraticaId);
            zoneConfinanti.Wait();
            foreach (var zonaConfinante in zoneConfinanti.Result)
                ZoneConfinanti.Add(zonaConfinante);
            base.Init(initData);
        }

        private async void Select(string tipo, int? id)
        {
            solaio.ConfinanteTipo = tipo;
            solaio.ConfineZonaId = id.Value;
            await CoreMethods.PopPageModel(solaio, false, true);
        }
    }
}
