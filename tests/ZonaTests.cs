/*
 * Checks the zone (zona) page of a pratica and its sub-pages: vani, classificazione, capacità
 * termica, emissione, regolazione and ventilazione. OnNewZona leaves each test on a new zone named
 * Giorno. The local Zona helper reads the single zone of the single pratica from the repository.
 * Values are checked through the pages, often after Restart, and through repository getters keyed
 * by the zone id.
 */
using System.Linq;
using RenteTix.Models;
using RenteTix.PageModels;
using Xunit;

namespace RenteTix.Tests
{
    public class ZonaTests
    {
        /// <summary>A new pratica with a zone "Giorno", left on that zone's page.</summary>
        static Driver OnNewZona()
        {
            return new Driver().Do("AddPraticaCommand", "PraticaName = Casa", "SaveCommand", "EditZoneCommand", "InsertZonaCommand", "ZonaDescrizione = Giorno");
        }

        /// <summary>
        /// Single on both the pratiche and the zones makes the test fail if any step created a
        /// duplicate.
        /// </summary>
        static Zona Zona(Driver app) => app.Repository.GetAllZona(app.Repository.GetAllPratica().Result.Single().Id).Result.Single();

        [Fact]
        public void ZonaIsSavedOnLeavingAndDeletedWithItsRooms()
        {
            var app = OnNewZona().Do("ZonaACS = true", "VaniCommand", "InsertVanoCommand", "VanoDescrizione = Cucina", "back", "InsertVanoCommand", "VanoDescrizione = Sala", "back", "back");
            // The preview joins the vano descriptions with a comma, in insertion order.
            Assert.Equal("Cucina, Sala", app.Value("ZonaVaniPreview"));

            app.Do("back").Restart().Do("OpenPraticaCommand", "select 1", "EditZoneCommand");
            Assert.Equal(new[] { "Giorno" }, app.Rows("Zone"));
            app.Do("select 1");
            Assert.Equal("True", app.Value("ZonaACS"));
            // Riscaldamento and the E1 (1) classificazione were never set here, so they are the
            // defaults of a new zone.
            Assert.Equal("True", app.Value("ZonaRiscaldamento"));
            Assert.Equal("E1 (1)", app.Value("ZonaClassificazione"));
            app.Do("ZonaDescrizione = Notte", "back");
            Assert.Equal(new[] { "Notte" }, app.Rows("Zone"));

            // The id is read before deleting, because the zone can no longer be found afterwards
            // to check its vani.
            var zonaId = Zona(app).Id;
            app.Answers.Enqueue("y");
            app.Do("DeleteZonaCommand 1");
            Assert.Empty(app.Rows("Zone"));
            Assert.Equal("True", app.Value("EmptyView"));
            // Deleting a zone removes its vani from storage as well.
            Assert.Empty(app.Repository.GetAllVano(zonaId).Result);
        }

        [Fact]
        public void ABlankDescriptionIsNotSavedAndOpensNoPage()
        {
            var app = OnNewZona().Do("ZonaDescrizione =  ");
            // While the description is blank, every sub-page command must be refused, each raising
            // the same alert and keeping the zone page open.
            foreach (var command in new[] { "VaniCommand", "ClassificazioneCommand", "CapacitaTermicaCommand", "EmissioneCommand", "RegolazioneCommand", "VentilazioneCommand" })
            {
                app.Do(command);
                Assert.IsType<ZonaPageModel>(app.PageModel);
            }
            // Splitting on the alert text gives one more piece than there are occurrences, so 7
            // pieces minus 1 means one alert for each of the 6 commands.
            Assert.Equal(6, app.Output.ToString().Split("[alert] Errore: Inserire la descrizione della zona").Length - 1);

            app.Do("back");
            Assert.Empty(app.Rows("Zone"));
        }

        [Fact]
        public void VaniAreAddedEditedAndDeleted()
        {
            var app = OnNewZona().Do("VaniCommand", "InsertVanoCommand", "VanoDescrizione = Cucina", "VanoSuperficieUtile = 12", "VanoAltezzaMedia = 2.7", "back");
            Assert.Equal(new[] { "Cucina" }, app.Rows("Vani"));

            app.Do("select 1");
            // The vano page also shows the description of its zone.
            Assert.Equal("Giorno", app.Value("ZonaDescrizione"));
            Assert.Equal("12", app.Value("VanoSuperficieUtile"));
            Assert.Equal("2.7", app.Value("VanoAltezzaMedia"));
            app.Do("VanoDescrizione = Cucina abitabile", "back");
            Assert.Equal(new[] { "Cucina abitabile" }, app.Rows("Vani"));

            app.Answers.Enqueue("y");
            app.Do("DeleteVanoCommand 1");
            Assert.Empty(app.Rows("Vani"));
            // Deleting the vano from the list removes it from storage too.
            Assert.Empty(app.Repository.GetAllVano(Zona(app).Id).Result);
        }

        [Fact]
        public void ClassificazioneIsPickedAndKept()
        {
            var app = OnNewZona().Do("ClassificazioneCommand");
            // The classificazione picker offers 14 values ending in E8; picking the seventh stores
            // E4 (2).
            Assert.Equal(14, app.Rows("values").Count);
            Assert.Equal("E8", app.Rows("values").Last());

            // Restarting before reading checks what was persisted, not what the page still holds.
            app.Do("select 7", "back").Restart();
            Assert.Equal("E4 (2)", Zona(app).Classificazione);
        }

        [Fact]
        public void CapacitaTermicaKeepsItsFourChoices()
        {
            // All four pickers are set, then the page is left and reopened, so the values shown
            // come from the saved capacità termica.
            var app = OnNewZona().Do("CapacitaTermicaCommand", "SelectTipologiaParetiEsterneCommand", "select 3", "SelectPosizionamentoIsolamentoCommand", "select 2",
                "SelectMaterialeIntonaciParetiEsterneCommand", "select 1", "SelectMaterialePavimentiCommand", "select 2", "back", "CapacitaTermicaCommand");

            Assert.Equal("Pesanti", app.Value("CapacitaTermicaTipologiaParetiEsterne"));
            Assert.Equal("Assente/Esterno", app.Value("CapacitaTermicaPosizionamentoIsolamento"));
            Assert.Equal("Gesso", app.Value("CapacitaTermicaMaterialeIntonaciParetiEsterne"));
            Assert.Equal("Legno", app.Value("CapacitaTermicaMaterialePavimenti"));
            Assert.Equal("Pesanti", app.Repository.GetCapacitaTermica(Zona(app).Id).Result.TipologiaParetiEsterne);
        }

        [Fact]
        public void EmissioneEnablesTheCorrectionFactorOnlyForTheTerminalsThatNeedIt()
        {
            var app = OnNewZona().Do("EmissioneCommand");
            // The correction factor is enabled by terminale 7 and disabled again by terminale 8.
            // The 1.2 typed while it was enabled is still kept and reloaded.
            Assert.Equal("False", app.Value("EnableFattoreCorrettivo"));

            app.Do("SelectTerminaleErogazioneCommand", "select 7");
            Assert.Equal("Radiatori su parete esterna non isolata", app.Value("EmissioneTerminaleErogazione"));
            Assert.Equal("True", app.Value("EnableFattoreCorrettivo"));
            app.Do("EmissioneFattoreCorrettivo = 1.2", "EmissioneAusiliariFunzionamentoContinuo = true");

            app.Do("SelectTerminaleErogazioneCommand", "select 8");
            Assert.Equal("False", app.Value("EnableFattoreCorrettivo"));
            app.Do("back", "EmissioneCommand");
            Assert.Equal("Radiatori su parete interna", app.Value("EmissioneTerminaleErogazione"));
            Assert.Equal("1.2", app.Value("EmissioneFattoreCorrettivo"));
            Assert.Equal("True", app.Value("EmissioneAusiliariFunzionamentoContinuo"));
        }

        [Fact]
        public void RegolazioneKeepsBothChoices()
        {
            // After the restart, regolazione is reopened through the pratica and zone lists.
            var app = OnNewZona().Do("RegolazioneCommand", "SelectSistemaCommand", "select 4", "SelectTipologiaProdottoCommand", "select 2", "back").Restart()
                .Do("OpenPraticaCommand", "select 1", "EditZoneCommand", "select 1", "RegolazioneCommand");

            Assert.Equal("Per singolo ambiente + climatica", app.Value("RegolazioneSistema"));
            Assert.Equal("P banda prop. 0,5 °C", app.Value("RegolazioneTipologiaProdotto"));
            // Saving regolazione must not add a second zone to the pratica.
            Assert.Single(app.Repository.GetAllZona(Zona(app).PraticaId).Result);
        }

        [Fact]
        public void VentilazioneKeepsItsType()
        {
            var app = OnNewZona().Do("VentilazioneCommand", "SelectTipologiaCommand");
            // Only two ventilation types are offered, so select 2 picks Solo meccanica.
            Assert.Equal(new[] { "Naturale", "Solo meccanica" }, app.Rows("values"));

            app.Do("select 2", "back", "VentilazioneCommand");
            Assert.Equal("Solo meccanica", app.Value("VentilazioneTipologia"));
            // Like capacità termica, ventilazione is read back by the zone id.
            Assert.Equal("Solo meccanica", app.Repository.GetVentilazione(Zona(app).Id).Result.Tipologia);
        }
    }
}
