/*
 * Checks the floor (solaio) pages of a vano built by Driver.OnNewVano. It covers default values,
 * the tipologia, colour, note and confine pickers, persistence across Restart, and how duplicate
 * and delete change the list and the vano's preview text.
 */
using System.Linq;
using Xunit;

namespace RenteTix.Tests
{
    public class SolaioTests
    {
        [Fact]
        public void AFloorKeepsItsTypeColourNoteTiltAndBorderingZone()
        {
            var app = Driver.OnNewVano().Do("SolaiCommand", "InsertSolaioCommand");
            Assert.Equal("14", app.Value("SolaioArea"));
            Assert.Equal("False", app.Value("EnableInclinazione"));

            // Tipologia 4 is the inclined external floor: choosing it fills the description and
            // enables the tilt field. Choosing tipologia 1 at the end disables the tilt field
            // again.
            app.Do("SelectTipologiaCommand", "select 4");
            Assert.Equal("Solaio esterno inclinato", app.Value("SolaioDescrizione"));
            Assert.Equal("True", app.Value("EnableInclinazione"));
            app.Do("SolaioInclinazione = 30", "SolaioSpessore = 25", "SelectColoreCommand");
            Assert.Equal(new[] { "Chiaro", "Medio", "Scuro" }, app.Rows("values"));
            // The note picker offers 34 caratteristiche, and entry 7 becomes the Note text.
            app.Do("select 3", "InsertNoteCommand", "GetCaratteristicheSolaioCommand");
            Assert.Equal(34, app.Rows("values").Count);
            app.Do("select 7");
            Assert.Equal("Copertura piana non praticabile", app.Value("Note"));
            app.Do("back", "SelectConfineCommand");
            // Only the zone Giorno is offered as a bordering zone; the confinante flag is set
            // after picking it.
            Assert.Equal(new[] { "Giorno" }, app.Rows("Zone"));
            // After the restart, the same floor is reached through the second zone and its first
            // vano.
            app.Do("select 1", "SolaioConfinante = true", "back").Restart()
                .Do("OpenPraticaCommand", "select 1", "EditZoneCommand", "select 2", "VaniCommand", "select 1", "SolaiCommand", "select 1");

            Assert.Equal("Solaio esterno inclinato", app.Value("SolaioTipologia"));
            Assert.Equal("True", app.Value("EnableInclinazione"));
            Assert.Equal("30", app.Value("SolaioInclinazione"));
            Assert.Equal("25", app.Value("SolaioSpessore"));
            Assert.Equal("Scuro", app.Value("SolaioColore"));
            Assert.Equal("Copertura piana non praticabile", app.Value("SolaioNote"));
            Assert.Equal("True", app.Value("SolaioConfinante"));
            Assert.Equal("Giorno", app.Value("SolaioConfinaCon"));

            app.Do("SelectTipologiaCommand", "select 1");
            Assert.Equal("False", app.Value("EnableInclinazione"));
        }

        [Fact]
        public void DuplicateAndDeleteChangeTheListAndTheRoomPreview()
        {
            var app = Driver.OnNewVano();
            Assert.Equal("Nessun solaio inserito", app.Value("VanoSolaiPreview"));
            app.Do("SolaiCommand", "InsertSolaioCommand", "SolaioDescrizione = Pavimento", "SolaioSpessore = 20", "back");
            Assert.Equal(new[] { "Pavimento" }, app.Rows("Solai"));

            // y confirms the duplication. The copy is renamed Soffitto, so the preview lists both
            // floors in order.
            app.Answers.Enqueue("y");
            app.Do("DuplicateSolaioCommand 1");
            Assert.Equal(new[] { "Pavimento", "Pavimento" }, app.Rows("Solai"));
            app.Do("select 2", "SolaioDescrizione = Soffitto", "back", "back");
            Assert.Equal("Pavimento, Soffitto", app.Value("VanoSolaiPreview"));

            app.Answers.Enqueue("y");
            app.Do("SolaiCommand", "DeleteSolaioCommand 1");
            Assert.Equal(new[] { "Soffitto" }, app.Rows("Solai"));
            app.Do("select 1");
            // The floor that remains is the copy, and its Spessore of 20 shows the duplicate took
            // over the original's values.
            Assert.Equal("20", app.Value("SolaioSpessore"));
            app.Do("back", "back");
            Assert.Equal("Soffitto", app.Value("VanoSolaiPreview"));
        }
    }
}
