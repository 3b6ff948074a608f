/*
 * Checks the start page and two of its commands: the title, the page model and the exact order of
 * six commands; Opzioni opening each seeded archive with its row count and coming back; and Help
 * sending its link to the phone's output without leaving the page.
 */
using System.Linq;
using Xunit;

namespace RenteTix.Tests
{
    public class MainPageTests
    {
        [Fact]
        public void StartShowsTheMainPageWithItsSixCommands()
        {
            var app = new Driver();

            Assert.Equal("RenteTix", app.Title);
            Assert.IsType<RenteTix.PageModels.MainPageModel>(app.PageModel);
            // Sequences are compared in order, so reordering the commands fails as well as adding
            // or removing one.
            Assert.Equal(new[] { "AddPraticaCommand", "OpenPraticaCommand", "EsportaPraticaCommand", "OpzioniCommand", "HelpCommand", "AssistenzaCommand" }, app.Screen.Commands);
        }

        [Fact]
        public void OpzioniShowsEachSeededArchive()
        {
            var app = new Driver().Do("OpzioniCommand");
            Assert.Equal("Opzioni", app.Title);

            // Each tuple gives a command, the title its archive page shows in "text" and its row
            // count.
            var expected = new[] { ("CaratteristichePortaCommand", "Caratteristiche porte", 3), ("CaratteristicheInfissoCommand", "Caratteristiche infissi", 12),
                ("CaratteristicheCassonettoCommand", "Caratteristiche cassonetti", 2), ("CaratteristichePareteCommand", "Caratteristiche pareti", 28),
                ("CaratteristicheSolaioCommand", "Caratteristiche solaio", 34) };
            foreach (var (command, title, count) in expected)
            {
                app.Do(command);
                Assert.Equal(title, app.Value("text"));
                Assert.Equal(count, app.Rows("values").Count);
                app.Do("back");
                Assert.Equal("Opzioni", app.Title);
            }
            app.Do("CaratteristicheInfissoCommand");
            Assert.Equal("Finestra in legno ad un'anta", app.Rows("values").First());
        }

        [Fact]
        public void HelpOpensTheWebSiteThatTheLoginPageNames()
        {
            var app = new Driver().Do("HelpCommand");

            // The link appears in the phone's output with an [open] prefix, and the unchanged
            // title shows that no page was pushed.
            Assert.Contains("[open] http://www.soltabex.it/", app.Output.ToString());
            Assert.Equal("RenteTix", app.Title);
        }
    }
}
