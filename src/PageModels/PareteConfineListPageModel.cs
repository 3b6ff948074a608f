using FreshMvvm;
using RenteTix.Models;
using System.Collections.ObjectModel;

namespace RenteTix.PageModels
{
    /// <summary>
    /// Picks what a wall borders: another zone of the pratica ("Z") or one of its neighbouring
    /// zones ("ZC"); it writes the choice into the Parete it was given and pops that Parete back.
    /// </summary>
    public class PareteConfineListPageModel : FreshBasePageModel
    {
        private Repository _repository = FreshIOC.Container.Resolve<Repository>();
        public Parete parete;

        public PareteConfineListPageModel()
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
        /// Lists the pratica's zones other than the wall's own and its neighbouring zones.
        /// </summary>
        public override void Init(object initData)
        {
            parete = initData as Parete;
            var zone = _repository.GetAllZonaConfine(parete.PraticaId, parete.ZonaId);
            zone.Wait();
            foreach (var zona in zone.Result)
                Zone.Add(zona);
            var zoneConfinanti = _repository.GetAllZonaConfinante(parete.PraticaId);
            zoneConfinanti.Wait();
            foreach (var zonaConfinante in zoneConfinanti.Result)
                ZoneConfinanti.Add(zonaConfinante);
            base.Init(initData);
        }

        private async void Select(string tipo, int? id)
        {
            parete.ConfinanteTipo = tipo;
            parete.ConfineZonaId = id.Value;
            await CoreMethods.PopPageModel(parete, false, true);
        }
    }
}
