/*
 * Covers creating, listing, deleting and opening pratiche and editing their dati generali through
 * Driver commands, checking both the page stack and the repository. WithPratiche adds each name
 * through the new-pratica page. Restart is used to show that the data survive a new app instance.
 */
using System.Linq;
using RenteTix.PageModels;
using Xunit;

namespace RenteTix.Tests
{
    public class PraticaTests
    {
        static Driver WithPratiche(params string[] names)
        {
            var app = new Driver();
            foreach (var name in names)
                app.Do("AddPraticaCommand", "PraticaName = " + name, "SaveCommand", "back");
            return app;
        }

        [Fact]
        public void NuovoSavesThePraticaAndOpensItsProgettoInPlaceOfTheNewPage()
        {
            var app = new Driver().Do("AddPraticaCommand", "PraticaName = Casa Rossi", "SaveCommand");

            Assert.IsType<ProgettoPageModel>(app.PageModel);
            // Progetto sits directly above the main page, so the new-pratica page was replaced
            // rather than left underneath.
            Assert.Equal(new[] { "RenteTix", "Progetto" }, app.Stack.Select(p => p.Title));
            Assert.Equal("Casa Rossi", app.Repository.GetAllPratica().Result.Single().Name);
        }

        [Fact]
        public void NuovoRefusesABlankName()
        {
            // A name made only of spaces counts as blank, so the pratica is refused and nothing is
            // stored.
            var app = new Driver().Do("AddPraticaCommand", "PraticaName =    ", "SaveCommand");

            Assert.Contains("[alert] Errore: Inserire il nome della pratica", app.Output.ToString());
            Assert.IsType<PraticaPageModel>(app.PageModel);
            Assert.Empty(app.Repository.GetAllPratica().Result);
        }

        [Fact]
        public void ApriListsThePraticheAfterARestartAndDeletesOneWhenAsked()
        {
            var app = WithPratiche("Casa Rossi", "Villa Bianchi").Restart().Do("OpenPraticaCommand");
            Assert.Equal(new[] { "Casa Rossi", "Villa Bianchi" }, app.Rows("Pratiche"));
            Assert.Equal("False", app.Value("EmptyView"));

            // n declines the delete confirmation and both rows stay; y on the second try removes
            // row 1.
            app.Answers.Enqueue("n");
            app.Do("DeletePraticaCommand 1");
            Assert.Equal(2, app.Rows("Pratiche").Count);

            app.Answers.Enqueue("y");
            app.Do("DeletePraticaCommand 1");
            Assert.Equal(new[] { "Villa Bianchi" }, app.Rows("Pratiche"));
            Assert.Equal("Villa Bianchi", app.Repository.GetAllPratica().Result.Single().Name);

            // After the deletion, row 1 is Villa Bianchi, and it still opens its Progetto.
            app.Do("select 1");
            Assert.IsType<ProgettoPageModel>(app.PageModel);
        }

        [Fact]
        public void DatiGeneraliAreSavedOnLeavingAndShownAgain()
        {
            var app = WithPratiche("Casa Rossi").Do("OpenPraticaCommand", "select 1", "EditDatiGeneraliCommand",
                "DatiGeneraliComune = Roma", "DatiGeneraliNpiani = 3", "DatiGeneraliCentroStorico = true", "SelectPermeabilitaCommand");
            // The permeabilità picker lists three values in this order, so select 2 picks Media.
            Assert.Equal(new[] { "Bassa", "Media", "Alta" }, app.Rows("values"));

            app.Do("select 2");
            Assert.Equal("Media", app.Value("DatiGeneraliPermeabilitaVento"));
            // Dati generali are saved on back. The restart proves the values come from storage,
            // and Single shows that editing added no second pratica.
            app.Do("back").Restart().Do("OpenPraticaCommand", "select 1", "EditDatiGeneraliCommand");

            Assert.Equal("Roma", app.Value("DatiGeneraliComune"));
            Assert.Equal("3", app.Value("DatiGeneraliNpiani"));
            Assert.Equal("True", app.Value("DatiGeneraliCentroStorico"));
            // FacciateVento was never set, so it keeps its default of False.
            Assert.Equal("False", app.Value("DatiGeneraliFacciateVento"));
            Assert.Equal("Media", app.Value("DatiGeneraliPermeabilitaVento"));
            Assert.Single(app.Repository.GetAllPratica().Result);
        }
    }
}
