/*
 * Tests walls and their elements through the text screen. Each test starts from the room
 * Driver.OnNewVano builds and adds a 4 by 2.7 wall. It then drives the pages by commands and field
 * lines, and checks the lists shown, the values read back after Restart on the same data folder,
 * and the rows in the Repository. A confirmation is answered by queuing "y" in Answers before the
 * command; a prompt left unanswered gets "n".
 */
using System.Linq;
using Xunit;

namespace RenteTix.Tests
{
    public class PareteTests
    {
        /// <summary>A wall "Parete" of 4x2.7 m of the room "Camera", left on the wall's page.</summary>
        static Driver OnNewParete()
        {
            return Driver.OnNewVano().Do("ParetiCommand", "InsertPareteCommand", "PareteLunghezza = 4", "PareteAltezza = 2.7");
        }

        static Driver ReopenPareti(Driver app)
        {
            // Restart leaves the app on the main page, so this opens pratica 1, zone 2 (Notte, the
            // second zone OnNewVano adds), room 1 and then its walls; it relies on the new pratica
            // being listed first.
            return app.Restart().Do("OpenPraticaCommand", "select 1", "EditZoneCommand", "select 2", "VaniCommand", "select 1", "ParetiCommand");
        }

        [Fact]
        public void AWallKeepsItsValuesAndShowsWhatItBorders()
        {
            // The orientation list has 8 rows; "select 5" below picks the fifth, which the
            // reopened wall shows as Sud.
            var app = OnNewParete().Do("PareteSpessore = 30", "PareteAggettiVProfondita = 0.5", "SelectOrientamentoCommand");
            Assert.Equal(8, app.Rows("values").Count);
            app.Do("select 5", "SelectColoreCommand");
            Assert.Equal(new[] { "Chiaro", "Medio", "Scuro" }, app.Rows("values"));
            // The note page's archive command lists the 28 wall types, and "select 3" puts the
            // third into the wall's note, read back after the restart.
            app.Do("select 3", "InsertNoteCommand", "GetCaratteristichePareteCommand");
            Assert.Equal(28, app.Rows("values").Count);
            app.Do("select 3", "back", "SelectConfineCommand");
            // The border list holds only Giorno, the pratica's other zone; Notte, which holds this
            // room, is not offered.
            Assert.Equal(new[] { "Giorno" }, app.Rows("Zone"));
            app.Do("select 1", "PareteConfinante = true", "back");
            // The row joins orientation, length x height and the bordering zone.
            Assert.Equal(new[] { "Parete Sud (4x2.7) confinante con Giorno" }, app.Rows("Pareti"));

            // Restart builds a new Phone on the same folder, so these values come back from
            // storage and not from the page model in memory.
            ReopenPareti(app).Do("select 1");
            Assert.Equal("Sud", app.Value("PareteOrientamento"));
            Assert.Equal("Scuro", app.Value("PareteColore"));
            Assert.Equal("30", app.Value("PareteSpessore"));
            Assert.Equal("0.5", app.Value("PareteAggettiVProfondita"));
            Assert.Equal("Muratura a cassa vuota in laterizio forato con isolante", app.Value("PareteNote"));
            // A boolean reads back as "True", the text bool.ToString gives.
            Assert.Equal("True", app.Value("PareteConfinante"));
            Assert.Equal("Giorno", app.Value("PareteConfinaCon"));
            app.Do("back", "back");
            // The room page previews its walls with the same text as the walls list.
            Assert.Equal("Parete Sud (4x2.7) confinante con Giorno", app.Value("VanoParetiPreview"));
        }

        [Fact]
        public void AnElementKeepsItsTypeSizesAndArchiveNote()
        {
            // Tipologia 1 gives an Infisso, so the note page offers the infissi archive.
            var app = OnNewParete().Do("ElementiCommand", "InsertElementoCommand", "SelectTipologiaCommand", "select 1", "ElementoLunghezza = 1.2", "ElementoAltezza = 1.4",
                "ElementoSpessore = 6", "InsertNoteCommand", "GetCaratteristicheElementoCommand");
            Assert.Equal("Caratteristiche infissi", app.Value("text"));
            Assert.Equal(12, app.Rows("values").Count);
            app.Do("select 2");
            // The second infisso row fills the note page's Note field.
            Assert.Equal("Finestra in legno a due ante", app.Value("Note"));
            app.Do("back", "back");
            // The row shows type and length x height; the thickness of 6 is not part of it.
            Assert.Equal(new[] { "Infisso (1.2x1.4)" }, app.Rows("Elementi"));

            app.Do("back");
            Assert.Equal("1", app.Value("PareteNumeroElementi"));
            app.Do("ElementiCommand", "select 1", "InsertNoteCommand", "back");
            Assert.Equal("Finestra in legno a due ante", app.Value("ElementoNote"));
            // Changing the note and reopening row 1 shows that the edited text replaces the
            // archive text.
            app.Do("InsertNoteCommand", "Note = Finestra nuova", "back", "back", "select 1");
            Assert.Equal("Infisso", app.Value("ElementoDescrizione"));
            Assert.Equal("6", app.Value("ElementoSpessore"));
            Assert.Equal("Finestra nuova", app.Value("ElementoNote"));
        }

        [Fact]
        public void DuplicatingAWallCopiesItsElements()
        {
            // Tipologia 1 (Infisso) and 2 (Porta) are added with no sizes, and three backs return
            // to the walls list.
            var app = OnNewParete().Do("ElementiCommand", "InsertElementoCommand", "SelectTipologiaCommand", "select 1", "back",
                "InsertElementoCommand", "SelectTipologiaCommand", "select 2", "back", "back", "back");
            // The queued "y" answers the confirmation; with an empty queue the driver answers "n".
            app.Answers.Enqueue("y");
            // The number after the command is the row it acts on.
            app.Do("DuplicatePareteCommand 1");
            Assert.Equal(2, app.Rows("Pareti").Count);

            // The room is in the last zone of pratica 1, Notte; both walls must hold the same two
            // elements in insertion order, whichever wall is listed first.
            var vanoId = app.Repository.GetAllZona(1).Result.Last().Id;
            var elementi = app.Repository.GetAllParete(app.Repository.GetAllVano(vanoId).Result.Single().Id).Result
                .Select(p => app.Repository.GetAllElemento(p.Id).Result.Select(e => e.Descrizione)).ToList();
            Assert.Equal(new[] { "Infisso", "Porta" }, elementi[0]);
            Assert.Equal(new[] { "Infisso", "Porta" }, elementi[1]);

            app.Do("select 2", "ElementiCommand");
            // Elements with no sizes show "(x)", an empty length and height around the x.
            Assert.Equal(new[] { "Infisso (x)", "Porta (x)" }, app.Rows("Elementi"));
        }

        [Fact]
        public void WallsAndElementsAreDeleted()
        {
            // Tipologia 4 is added first and 3 (Cassonetto) second, so deleting row 1 leaves only
            // Cassonetto.
            var app = OnNewParete().Do("ElementiCommand", "InsertElementoCommand", "SelectTipologiaCommand", "select 4", "back",
                "InsertElementoCommand", "SelectTipologiaCommand", "select 3", "back");
            app.Answers.Enqueue("y");
            app.Do("DeleteElementoCommand 1");
            Assert.Equal(new[] { "Cassonetto (x)" }, app.Rows("Elementi"));
            app.Do("back", "back");

            app.Answers.Enqueue("y");
            app.Do("DeletePareteCommand 1");
            Assert.Empty(app.Rows("Pareti"));
            // With no walls left the page's EmptyView flag reads True.
            Assert.Equal("True", app.Value("EmptyView"));
            // Wall 1, the only wall in this new folder, has no elements left after its deletion,
            // so deleting a wall also deletes its elements.
            Assert.Empty(app.Repository.GetAllElemento(1).Result);
        }
    }
}
