/*
 * Drives the app through Driver against a PortalServer on a loopback port. It checks exporting a
 * pratica, sending a support ticket, failed logins and saved login data, reading back the JSON the
 * server wrote under a temporary folder. xUnit builds a new class instance for each test and calls
 * Dispose after it, so each test gets its own folder and server. The constructor seeds an accounts
 * file with one user and points both portal environment variables at the server before any test
 * body runs. Tests log in through LogIn, then check the page stack, the alerts written to Output
 * and the stored files.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using RenteTix.PageModels;
using RenteTix.Portal;
using Xunit;

namespace RenteTix.Tests
{
    /// <summary>Esporta and Assistenza against the portal stand-in on a free loopback port.</summary>
    public class PortalTests : IDisposable
    {
        /// <summary>
        /// The GUID in the folder name keeps separate test instances from sharing stored
        /// sopralluoghi and tickets. Stored depends on that, because it expects exactly one file
        /// per kind.
        /// </summary>
        readonly string _portalFolder = Path.Combine(Path.GetTempPath(), "rentetix-portal-" + Guid.NewGuid().ToString("N"));
        readonly PortalServer _portal;

        public PortalTests()
        {
            Directory.CreateDirectory(_portalFolder);
            // One tab-separated account line holds email, password and a code. The tests later
            // expect that code as codicegiuditta in both the stored sopralluogo and the ticket.
            File.WriteAllText(Path.Combine(_portalFolder, "accounts.txt"), "tecnico@example.com\trentetix\tT0001\n");
            _portal = new PortalServer(FreePort(), _portalFolder);
            // Environment variables are process-wide, so Dispose clears both again.
            // EsportaWithThePortalUnreachableShowsTheError also overwrites the portal one in the
            // middle of a test.
            Environment.SetEnvironmentVariable("RENTETIX_PORTAL_URL", _portal.Address);
            Environment.SetEnvironmentVariable("RENTETIX_SUPPORT_URL", _portal.Address);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("RENTETIX_PORTAL_URL", null);
            Environment.SetEnvironmentVariable("RENTETIX_SUPPORT_URL", null);
            _portal.Dispose();
        }

        /// <summary>
        /// Binding to port 0 lets the operating system choose an unused loopback port, which is
        /// read back and then released. The unreachable-portal test uses this to get a port with
        /// nothing listening on it.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Reads the one file the server wrote under the given subfolder. Single throws if there
        /// are none or more than one, so a test may trigger at most one export or ticket of each
        /// kind.
        /// </summary>
        JsonNode Stored(string kind) => JsonNode.Parse(File.ReadAllText(Directory.GetFiles(Path.Combine(_portalFolder, kind)).Single()));

        static Driver LogIn(Driver app, string command, string password = "rentetix")
        {
            // Issues the command that leads to the login page, fills the fields and presses
            // LoginCommand, returning the same Driver. SaveData = true is what
            // SavedLoginDataFillTheLoginPageAfterARestart reads back after Restart.
            return app.Do(command, "Email = tecnico@example.com", "Password = " + password, "SaveData = true", "LoginCommand");
        }

        [Fact]
        public void EsportaPostsTheWholePratica()
        {
            // Starting from Driver.OnNewVano, this adds a floor, a wall with orientamento 1 and an
            // elemento of tipologia 2, then a Comune and a neighbouring zone, backing out between
            // steps. The stored JSON must later show Nord and Porta for those two picks.
            var app = Driver.OnNewVano().Do("SolaiCommand", "InsertSolaioCommand", "SolaioDescrizione = Pavimento", "back", "back",
                "ParetiCommand", "InsertPareteCommand", "SelectOrientamentoCommand", "select 1", "ElementiCommand", "InsertElementoCommand", "SelectTipologiaCommand", "select 2",
                "back", "back", "back", "back", "back", "back", "back", "back", "EditDatiGeneraliCommand", "DatiGeneraliComune = Roma", "back",
                "EditZoneConfinantiCommand", "InsertZonaConfinanteCommand", "ZonaConfinanteDescrizione = Garage", "back", "back", "back");
            LogIn(app, "EsportaPraticaCommand");
            Assert.IsType<EsportaPraticaListPageModel>(app.PageModel);
            Assert.Equal(new[] { "RenteTix", "Esporta pratica" }, app.Stack.Select(p => p.Title));
            // The queued y answers the confirmation that select 1 raises before the first pratica
            // is exported.
            app.Answers.Enqueue("y");
            app.Do("select 1");

            Assert.Contains("[alert] Esportazione: Sopralluogo esportato con successo!", app.Output.ToString());
            var stored = Stored("sopralluoghi");
            // codicegiuditta is never typed in the app; it comes from the account line written in
            // the constructor.
            Assert.Equal("T0001", (string)stored["codicegiuditta"]);
            Assert.Equal("Casa", (string)stored["pratica"]);
            var pratica = stored["sopralluogo"];
            Assert.Equal("Roma", (string)pratica["datiGenerali"]["Comune"]);
            // Casa, Giorno, Notte and Camera are not entered in this test, so they come from
            // Driver.OnNewVano. The vano sits in the second zone, hence index 1.
            Assert.Equal(new[] { "Giorno", "Notte" }, pratica["ZonaList"].AsArray().Select(z => (string)z["Descrizione"]));
            var vano = pratica["ZonaList"][1]["VanoList"].AsArray().Single();
            Assert.Equal("Camera", (string)vano["Descrizione"]);
            Assert.Equal("Pavimento", (string)vano["SolaioList"][0]["Descrizione"]);
            Assert.Equal("Nord", (string)vano["PareteList"][0]["Orientamento"]);
            Assert.Equal("Porta", (string)vano["PareteList"][0]["ElementoList"][0]["Tipologia"]);
            Assert.Equal("Garage", (string)pratica["ZonaConfinanteList"][0]["Descrizione"]);
        }

        [Fact]
        public void AssistenzaSendsATicketAndReturnsToTheMainPage()
        {
            // AssistenzaCommand opens the login page, and a successful login moves straight on to
            // the ticket page.
            var app = LogIn(new Driver(), "AssistenzaCommand");
            Assert.IsType<TicketPageModel>(app.PageModel);
            app.Do("Problema = Non si apre la pratica", "TicketCommand");

            // Once TicketCommand succeeds, the ticket page is popped and only the main page
            // remains.
            Assert.Equal(new[] { "RenteTix" }, app.Stack.Select(p => p.Title));
            var ticket = Stored("tickets");
            Assert.Equal("tecnico@example.com", (string)ticket["email"]);
            Assert.Equal("T0001", (string)ticket["codicegiuditta"]);
            // StartsWith rather than Equal lets the stored problema carry more text after what was
            // typed.
            Assert.StartsWith("Non si apre la pratica", (string)ticket["problema"]);
        }

        [Fact]
        public void AWrongPasswordStaysOnTheLoginPage()
        {
            var app = LogIn(new Driver(), "EsportaPraticaCommand", "sbagliata");

            Assert.Contains("[alert] Login errato", app.Output.ToString());
            Assert.IsType<LoginPageModel>(app.PageModel);
            // ButtonEnable must be True again after the rejected login so the user can retry.
            Assert.Equal("True", app.Value("ButtonEnable"));
        }

        [Fact]
        public void AServerErrorIsShownAndTheButtonWorksAgain()
        {
            // Without accounts.txt the server fails the login instead of rejecting it. That shows
            // up as the Errore alert rather than Login errato.
            File.Delete(Path.Combine(_portalFolder, "accounts.txt"));
            var app = LogIn(new Driver(), "AssistenzaCommand");
            Assert.Contains("[alert] Errore: Errore durante il login", app.Output.ToString());
            Assert.Equal("True", app.Value("ButtonEnable"));

            File.WriteAllText(Path.Combine(_portalFolder, "accounts.txt"), "tecnico@example.com\trentetix\tT0001\n");
            // A plain file named tickets sits where Stored expects a folder, so storing the ticket
            // fails. Login works again because the account file has been restored.
            File.WriteAllText(Path.Combine(_portalFolder, "tickets"), "");
            // The driver is still on the login page with its fields filled from the failed
            // attempt, so LoginCommand is pressed directly.
            app.Do("LoginCommand", "Problema = Non si apre la pratica", "TicketCommand");
            Assert.Contains("[alert] Errore: Errore durante la creazione del ticket", app.Output.ToString());
            Assert.IsType<TicketPageModel>(app.PageModel);
            Assert.Equal("True", app.Value("ButtonEnable"));
        }

        [Fact]
        public void EsportaWithThePortalUnreachableShowsTheError()
        {
            var app = LogIn(new Driver().Do("AddPraticaCommand", "PraticaName = Casa", "SaveCommand", "back"), "EsportaPraticaCommand");
            // The URL is switched only after login, so just the export request meets a port with
            // nothing listening.
            Environment.SetEnvironmentVariable("RENTETIX_PORTAL_URL", "http://127.0.0.1:" + FreePort());
            app.Answers.Enqueue("y");
            app.Do("select 1");
            Assert.Contains("[alert] Esportazione: Problema durante l'esportazione della pratica!", app.Output.ToString());
        }

        [Fact]
        public void SavedLoginDataFillTheLoginPageAfterARestart()
        {
            // After Restart, EsportaPraticaCommand reopens the login page to show which fields
            // were reloaded from storage.
            var app = LogIn(new Driver(), "AssistenzaCommand").Restart().Do("EsportaPraticaCommand");
            Assert.Equal("tecnico@example.com", app.Value("Email"));
            Assert.Equal("rentetix", app.Value("Password"));
            Assert.Equal("True", app.Value("SaveData"));

            // Logging in with SaveData false must drop the stored data, so after the next restart
            // Email is empty and SaveData is False.
            app.Do("SaveData = false", "LoginCommand").Restart().Do("AssistenzaCommand");
            Assert.Equal("", app.Value("Email"));
            Assert.Equal("False", app.Value("SaveData"));
        }
    }
}
