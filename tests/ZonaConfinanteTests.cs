/*
 * Exercises the neighbouring-zone (zona confinante) list of a pratica: adding, editing and
 * deleting entries, refusing a blank description, and picking an entry as the confine of a wall or
 * floor. OnZoneConfinanti creates a pratica and opens its list. Most checks read Driver's Rows and
 * Value.
 */
using System.Linq;
using Xunit;

namespace RenteTix.Tests
{
    public class ZonaConfinanteTests
    {
        static Driver OnZoneConfinanti()
        {
            return new Driver().Do("AddPraticaCommand", "PraticaName = Casa", "SaveCommand", "EditZoneConfinantiCommand");
        }

        [Fact]
        public void NeighbouringZonesAreAddedEditedAndDeleted()
        {
            var app = OnZoneConfinanti().Do("InsertZonaConfinanteCommand", "ZonaConfinanteDescrizione = Garage");
            // The tipologia picker is enabled only once the zone is marked non climatizzata, and
            // it then offers 12 values.
            Assert.Equal("False", app.Value("EnableTipologia"));
            app.Do("ZonaConfinanteNonClimatizzata = true");
            Assert.Equal("True", app.Value("EnableTipologia"));
            app.Do("SelectTipologiaCommand");
            Assert.Equal(12, app.Rows("values").Count);
            // Choice 5 is read back later as the unheated basement tipologia.
            app.Do("select 5", "back", "InsertZonaConfinanteCommand", "ZonaConfinanteDescrizione = Vicini", "back", "back").Restart()
                .Do("OpenPraticaCommand", "select 1", "EditZoneConfinantiCommand");
            Assert.Equal(new[] { "Garage", "Vicini" }, app.Rows("ZoneConfinanti"));

            app.Do("select 1");
            Assert.Equal("True", app.Value("ZonaConfinanteNonClimatizzata"));
            Assert.Equal("Piano interrato o seminterrato senza finestre o serramenti esterni", app.Value("ZonaConfinanteTipologia"));
            app.Do("ZonaConfinanteDescrizione = Box auto", "back");
            Assert.Equal(new[] { "Box auto", "Vicini" }, app.Rows("ZoneConfinanti"));

            app.Answers.Enqueue("y");
            // Rows count from 1, so 2 deletes Vicini and leaves the renamed Box auto.
            app.Do("DeleteZonaConfinanteCommand 2");
            Assert.Equal(new[] { "Box auto" }, app.Rows("ZoneConfinanti"));
            Assert.Equal("Box auto", app.Repository.GetAllZonaConfinante(1).Result.Single().Descrizione);
        }

        [Fact]
        public void ABlankDescriptionIsNotSavedAndSaysSo()
        {
            // Leaving with only the checkbox set raises the alert, and nothing is stored.
            var app = OnZoneConfinanti().Do("InsertZonaConfinanteCommand", "ZonaConfinanteNonClimatizzata = true", "back");

            Assert.Contains("[alert] Errore: Zona confinante non salvata: inserire la descrizione", app.Output.ToString());
            Assert.Empty(app.Rows("ZoneConfinanti"));
            Assert.Equal("True", app.Value("EmptyView"));
        }
    
        [Fact]
        public void TheFloorAndWallConfinePickersListThemOnTheirSecondTab()
        {
            // Backs out of the vano pages and adds a neighbouring zone Garage. It then reopens the
            // second zone's first vano and the confine picker of a new wall.
            var app = Driver.OnNewVano().Do("back", "back", "back", "back", "EditZoneConfinantiCommand", "InsertZonaConfinanteCommand", "ZonaConfinanteDescrizione = Garage", "back",
                "back", "EditZoneCommand", "select 2", "VaniCommand", "select 1", "ParetiCommand", "InsertPareteCommand", "SelectConfineCommand");
            Assert.Equal(new[] { "Garage" }, app.Rows("ZoneConfinanti"));
            // select 2 ends up choosing Garage, as the wall row and later SolaioConfinaCon show.
            app.Do("select 2", "back");
            // The wall's row text carries the chosen neighbouring zone.
            Assert.Equal(new[] { "Parete  (x) confinante con Garage" }, app.Rows("Pareti"));

            app.Do("back", "SolaiCommand", "InsertSolaioCommand", "SolaioDescrizione = Pavimento", "SelectConfineCommand");
            Assert.Equal(new[] { "Garage" }, app.Rows("ZoneConfinanti"));
            app.Do("select 2");
            Assert.Equal("Garage", app.Value("SolaioConfinaCon"));
        }
    }
}
