/*
 * Keeps the app's records in one SQLite database through a single async connection, organised by
 * parent ids: a Pratica owns DatiGenerali, Zona and ZonaConfinante rows; a Zona owns Vano rows
 * plus the CapacitaTermica, Emissione, Regolazione and Ventilazione records found by its Id; a
 * Vano owns Solaio and Parete rows; a Parete owns Elemento rows. The constructor creates the
 * tables and fills five Caratteristica lookup tables when they are empty. Create methods upsert a
 * row and report failure through StatusMessage instead of throwing. Delete methods remove children
 * before their parent, blocking on each step, and Duplicate methods insert copies with a cleared
 * Id.
 */
using System;
using System.Collections.Generic;
using SQLite;
using System.Threading.Tasks;
using System.Linq;
using RenteTix.Models;
using FreshMvvm;

namespace RenteTix
{
    public class Repository
    {
        /// <summary>
        /// The one connection every method reads and writes through, opened once in the constructor
        /// and never replaced, so all tables live in the database at dbPath.
        /// </summary>
        SQLiteAsyncConnection conn;
        /// <summary>
        /// Set only inside catch blocks and never cleared, so it holds the most recent failure even
        /// after later calls succeed; a caller that wants per-call status has to reset it before
        /// calling.
        /// </summary>
        public string StatusMessage { get; set; }

        /// <summary>
        /// Runs fully synchronously: each table creation and count is blocked on with Wait(), so
        /// when the constructor returns, all the tables below exist and the five lookup tables hold
        /// rows. A failing create or count throws out of the constructor as an AggregateException.
        /// </summary>
        public Repository(string dbPath)
        {
            // The second argument is sqlite-net's storeDateTimeAsTicks, so any DateTime columns
            // are saved as tick counts rather than text.
            conn = new SQLiteAsyncConnection(dbPath, true);
            // CreateTableAsync creates the table when it is absent and adds missing columns when
            // it exists, so this also runs safely on every later start against an existing file.
            conn.CreateTableAsync<Vano>().Wait();
            conn.CreateTableAsync<Zona>().Wait();
            conn.CreateTableAsync<ZonaConfinante>().Wait();
            conn.CreateTableAsync<DatiGenerali>().Wait();
            conn.CreateTableAsync<Pratica>().Wait();
            conn.CreateTableAsync<CapacitaTermica>().Wait();
            conn.CreateTableAsync<Emissione>().Wait();
            conn.CreateTableAsync<Regolazione>().Wait();
            conn.CreateTableAsync<Ventilazione>().Wait();

            conn.CreateTableAsync<Solaio>().Wait();
            conn.CreateTableAsync<Parete>().Wait();
            conn.CreateTableAsync<Elemento>().Wait();

            // Each lookup table is created before it is counted, since counting a table that does
            // not exist yet would fail.
            conn.CreateTableAsync<CaratteristicaInfisso>().Wait();
            var numeroinf = conn.Table<CaratteristicaInfisso>().CountAsync();
            numeroinf.Wait();
            // Seeding only when the count is zero keeps restarts from adding the list again: on a
            // second start the count is already 12, so this branch is skipped.
            if (numeroinf.Result == 0)
            {
                // The seed methods await with ConfigureAwait(false), so their continuations do not
                // need the thread blocked here by Wait(), and their empty catch blocks mean this
                // Wait() does not throw.
                CreateCaratteristicaInfisso().Wait();
            }

            conn.CreateTableAsync<CaratteristicaParete>().Wait();
            var numero = conn.Table<CaratteristicaParete>().CountAsync();
            numero.Wait();
            if (numero.Result == 0)
            {
                CreateCaratteristicaParete().Wait();
            }

            conn.CreateTableAsync<CaratteristicaSolaio>().Wait();
            var numerosol = conn.Table<CaratteristicaSolaio>().CountAsync();
            numerosol.Wait();
            if (numerosol.Result == 0)
            {
                CreateCaratteristicaSolaio().Wait();
            }
            conn.CreateTableAsync<CaratteristicaPorta>().Wait();
            var numeroport = conn.Table<CaratteristicaPorta>().CountAsync();
            numeroport.Wait();
            if (numeroport.Result == 0)
            {
                CreateCaratteristicaPorta().Wait();
            }
            conn.CreateTableAsync<CaratteristicaCassonetto>().Wait();
            var numerocasso = conn.Table<CaratteristicaCassonetto>().CountAsync();
            numerocasso.Wait();
            if (numerocasso.Result == 0)
            {
                CreateCaratteristicaCassonetto().Wait();
            }
        }
        /// <summary>
        /// Inserts the 12 fixed descriptions in list order, one awaited insert at a time, leaving
        /// every other field of CaratteristicaInfisso at its default.
        /// </summary>
        public async Task CreateCaratteristicaInfisso()
        {
            try
            {
                var caratteristiche = new List<String>();
                caratteristiche.Add("Finestra in legno ad un'anta");
                caratteristiche.Add("Finestra in legno a due ante");
                caratteristiche.Add("Finestra in legno a tre ante");
                caratteristiche.Add("Finestra in metallo ad un'anta");
                caratteristiche.Add("Finestra in metallo a due ante");
                caratteristiche.Add("Finestra in metallo a tre ante");
                caratteristiche.Add("Finestra in PVC ad un'anta");
                caratteristiche.Add("Finestra in PVC a due ante");
                caratteristiche.Add("Finestra in PVC a tre ante");
                caratteristiche.Add("Portafinestra in legno");
                caratteristiche.Add("Portafinestra in metallo");
                caratteristiche.Add("Portafinestra in PVC");

                // Inserts are sequential; if one throws, the loop stops, later strings are not
                // inserted and the exception is discarded by the catch. The table is then
                // non-empty, so the constructor's count check will not seed it again on the next
                // start.
                foreach (String caratteristica in caratteristiche)
                {
                    CaratteristicaInfisso item = new CaratteristicaInfisso();
                    item.Caratteristica = caratteristica;
                    await conn.InsertOrReplaceAsync(item).ConfigureAwait(false);
                }

            }
            catch (Exception) { }
        }
        /// <summary>
        /// Same pattern as the infisso seed with 28 descriptions; the constructor runs it second,
        /// after the infisso table is handled.
        /// </summary>
        public async Task CreateCaratteristicaParete()
        {
            try
            {
                var caratteristiche = new List<String>();
                caratteristiche.Add("Muratura a cassa vuota con blocchi in calcestruzzo");
                caratteristiche.Add("Muratura a cassa vuota in laterizio forato con intercapedine in aria");
                caratteristiche.Add("Muratura a cassa vuota in laterizio forato con isolante");
                caratteristiche.Add("Muratura a cassa vuota in laterizio forato e mattoni faccia a vista forati");
                caratteristiche.Add("Muratura a cassa vuota in laterizio forato e mattoni faccia a vista pieni");
                caratteristiche.Add("Muratura a sacco con riempimento debolmente legato");
                caratteristiche.Add("Muratura di mattoni pieni intonacati sulle due facce");
                caratteristiche.Add("Muratura di mattoni semipieni o tufo");
                caratteristiche.Add("Muratura di pietrame intonacata");
                caratteristiche.Add("Muratura in blocchi forati di calcestruzzo");
                caratteristiche.Add("Muratura in blocchi pieni di calcestruzzo cellulare");
                caratteristiche.Add("Muratura in blocchi squadrati di tufo");
                caratteristiche.Add("Muratura in laterizio semipieno");
                caratteristiche.Add("Muratura in mattoni pieni");
                caratteristiche.Add("Muratura in mattoni pieni con intercapedine");
                caratteristiche.Add("Muratura in mattoni pieni con isolamento leggero");
                caratteristiche.Add("Muratura in mattoni pieni faccia a vista");
                caratteristiche.Add("Muratura in pietra con intercapedine");
                caratteristiche.Add("Muratura in pietra con modesto materiale isolante");
                caratteristiche.Add("Muratura in pietra listata con mattoni");
                caratteristiche.Add("Muratura mattoni e sassi");
                caratteristiche.Add("Pannello prefabbricato in calcestruzzo non isolato");
                caratteristiche.Add("Parete a cassa vuota con mattoni forati");
                caratteristiche.Add("Parete in laterizio e pannello prefabbricato");
                caratteristiche.Add("Parete in pietra");
                caratteristiche.Add("Parete prefabbricata in calcestruzzo isolato");
                caratteristiche.Add("Parete prefabbricata in calcestruzzo isolato con doppio pannello in cls");
                caratteristiche.Add("Parete in calcestruzzo");

                foreach (String caratteristica in caratteristiche)
                {
                    CaratteristicaParete item = new CaratteristicaParete();
                    item.Caratteristica = caratteristica;
                    await conn.InsertOrReplaceAsync(item).ConfigureAwait(false);
                }

            }
            catch (Exception) { }
        }
        /// <summary>
        /// Same pattern with 3 descriptions.
        /// </summary>
        public async Task CreateCaratteristicaPorta()
        {
            try
            {
                var caratteristiche = new List<String>();
                caratteristiche.Add("Porta interna in legno di abete");
                caratteristiche.Add("Portoncino blindato leggero");
                caratteristiche.Add("Portoncino di ingresso del tipo tamburato");


                foreach (String caratteristica in caratteristiche)
                {
                    CaratteristicaPorta item = new CaratteristicaPorta();
                    item.Caratteristica = caratteristica;
                    await conn.InsertOrReplaceAsync(item).ConfigureAwait(false);
                }

            }
            catch (Exception) { }
        }
        /// <summary>
        /// Same pattern with 2 descriptions; the constructor seeds this table last.
        /// </summary>
        public async Task CreateCaratteristicaCassonetto()
        {
            try
            {
                var caratteristiche = new List<String>();
                caratteristiche.Add("Cassonetti isolati");
                caratteristiche.Add("Cassonetti non isolati");

                foreach (String caratteristica in caratteristiche)
                {
                    CaratteristicaCassonetto item = new CaratteristicaCassonetto();
                    item.Caratteristica = caratteristica;
                    await conn.InsertOrReplaceAsync(item).ConfigureAwait(false);
                }

            }
            catch (Exception) { }
        }
        /// <summary>
        /// Same pattern with 34 descriptions; the constructor seeds this table after the parete
        /// table and before the porta table.
        /// </summary>
        public async Task CreateCaratteristicaSolaio()
        {
            try
            {
                var caratteristiche = new List<String>();
                caratteristiche.Add("Basamento in calcestruzzo su terreno");
                caratteristiche.Add("Copertura inclinata in legno con isolante in polistirene e intercapedine debolmente ventilata");
                caratteristiche.Add("Copertura inclinata in legno con isolante in polistirene");
                caratteristiche.Add("Copertura inclinata in laterocemento con isolante in polistirene");
                caratteristiche.Add("Copertura inclinata in laterocemento non isolata");
                caratteristiche.Add("Copertura inclinata in legno");
                caratteristiche.Add("Copertura piana non praticabile");
                caratteristiche.Add("Copertura piana non praticabile con pannello isolante in polistirolo");
                caratteristiche.Add("Copertura piana praticabile con pannello isolante in polistirolo");
                caratteristiche.Add("Copertura piana praticabile");
                caratteristiche.Add("Solaio prefabbricato tipo predalles");
                caratteristiche.Add("Solaio in laterocemento blocchi collaboranti con massetto in calcestruzzo alleggerito");
                caratteristiche.Add("Solaio in laterocemento blocchi collaboranti con massetto in calcestruzzo ordinario");
                caratteristiche.Add("Solaio in laterocemento blocchi non collaboranti con massetto in calcestruzzo alleggerito");
                caratteristiche.Add("Solaio in laterocemento blocchi non collaboranti con massetto in calcestruzzo ordinario");
                caratteristiche.Add("Solaio in calcestruzzo alleggerito");
                caratteristiche.Add("Solaio in calcestruzzo");
                caratteristiche.Add("Solaio contro - terra in calcestruzzo");
                caratteristiche.Add("Solaio in legno");
                caratteristiche.Add("Solaio in legno con intercapedine");
                caratteristiche.Add("Solaio in legno con massetto in calcestruzzo");
                caratteristiche.Add("Solaio in legno con massetto di calcestruzzo e intercapedine d'aria");
                caratteristiche.Add("Solaio contro-terra in calcestruzzo ordinario");
                caratteristiche.Add("Solaio a profilati in acciaio e tavelloni in laterizio");
                caratteristiche.Add("Solaio a profilati in acciaio e pignatte in laterizio");
                caratteristiche.Add("Soletta in latero cemento su cantina");
                caratteristiche.Add("Soletta in latero cemento su vespaio");
                caratteristiche.Add("Soletta in laterocemento");
                caratteristiche.Add("Soletta piana in laterocemento");
                caratteristiche.Add("Soletta prefabbricato in calcestruzzo tipo predalles");
                caratteristiche.Add("Struttura coibentata(anni 1976 - 1985)");
                caratteristiche.Add("Struttura coibentata(anni 1986 - 1991)");
                caratteristiche.Add("Tetto a falda in laterizio");
                caratteristiche.Add("Tetto in legno");


                foreach (String caratteristica in caratteristiche)
                {
                    CaratteristicaSolaio item = new CaratteristicaSolaio();
                    item.Caratteristica = caratteristica;
                    await conn.InsertOrReplaceAsync(item).ConfigureAwait(false);
                }

            }
            catch (Exception) { }
        }
        /// <summary>
        /// The only Create method that validates input; a failure leaves the returned task
        /// completed normally, so callers learn of it only from StatusMessage.
        /// </summary>
        public async Task CreatePratica(Pratica pratica)
        {
            try
            {
                // A null, empty or whitespace-only Name, such as "  ", throws here, the catch
                // below records the message, and nothing is written.
                if (string.IsNullOrWhiteSpace(pratica.Name))
                {
                    throw new Exception("Name is required");
                }
                // Insert-or-replace writes a new row or, when the primary key matches an existing
                // row, overwrites it, so this one call serves both for adding and for saving
                // edits.
                await conn.InsertOrReplaceAsync(pratica).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create pratica: {0}. Error: {1}", pratica.Name, ex.Message);
            }
        }

        /// <summary>
        /// Like the Create methods down to CreateVentilazione: no validation, one
        /// insert-or-replace, and any error is caught and turned into StatusMessage text that
        /// includes an identifying field of the object.
        /// </summary>
        public async Task CreateDatiGenerali(DatiGenerali datigenerali)
        {
            try
            {
                await conn.InsertOrReplaceAsync(datigenerali).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create datigenerali: {0}. Error: {1}", datigenerali.Id, ex.Message);
            }
        }
        public async Task CreateZona(Zona zona)
        {
            try
            {
                await conn.InsertOrReplaceAsync(zona).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create zona: {0}. Error: {1}", zona.Descrizione, ex.Message);
            }
        }

        public async Task CreateZonaConfinante(ZonaConfinante zonaConfinante)
        {
            try
            {
                await conn.InsertOrReplaceAsync(zonaConfinante).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create pratica: {0}. Error: {1}", zonaConfinante.Descrizione, ex.Message);
            }
        }
        public async Task CreateVano(Vano vano)
        {
            try
            {
                await conn.InsertOrReplaceAsync(vano).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create vano: {0}. Error: {1}", vano.Descrizione, ex.Message);
            }
        }

        public async Task CreateCapacitaTermica(CapacitaTermica capacitaTermica)
        {
            try
            {
                await conn.InsertOrReplaceAsync(capacitaTermica).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create capacitatermica: {0}. Error: {1}", capacitaTermica.Id, ex.Message);
            }
        }
        public async Task CreateEmissione(Emissione emissione)
        {
            try
            {
                await conn.InsertOrReplaceAsync(emissione).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create emisisone: {0}. Error: {1}", emissione.Id, ex.Message);
            }
        }
        public async Task CreateRegolazione(Regolazione regolazione)
        {
            try
            {
                await conn.InsertOrReplaceAsync(regolazione).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create regolazione: {0}. Error: {1}", regolazione.Id, ex.Message);
            }
        }
        public async Task CreateVentilazione(Ventilazione ventilazione)
        {
            try
            {
                await conn.InsertOrReplaceAsync(ventilazione).ConfigureAwait(false);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create ventilazione: {0}. Error: {1}", ventilazione.Id, ex.Message);
            }
        }

        /// <summary>
        /// Returns the same instance it was given on success and null on failure, so callers such
        /// as DuplicateSolaio and DuplicateParete can tell the outcomes apart by the result.
        /// </summary>
        public async Task<Solaio> CreateSolaio(Solaio solaio)
        {
            try
            {
                await conn.InsertOrReplaceAsync(solaio).ConfigureAwait(false);
                return solaio;
            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create solaio: {0}. Error: {1}", solaio.Descrizione, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Same contract as CreateSolaio: the passed Parete on success, null with StatusMessage set
        /// on failure.
        /// </summary>
        public async Task<Parete> CreateParete(Parete parete)
        {
            try
            {
                await conn.InsertOrReplaceAsync(parete).ConfigureAwait(false);
                return parete;
            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create parete: {0}. Error: {1}", parete.Descrizione, ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Same contract as CreateSolaio for Elemento rows.
        /// </summary>
        public async Task<Elemento> CreateElemento(Elemento elemento)
        {
            try
            {
                await conn.InsertOrReplaceAsync(elemento).ConfigureAwait(false);
                return elemento;
            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to create elemento: {0}. Error: {1}", elemento.Descrizione, ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The JSON round trip gives a separate object with the same serialized property values, so
        /// changes to the copy do not touch the caller's instance.
        /// </summary>
        public async Task<Elemento> DuplicateElemento(Elemento elemento)
        {
            try
            {
                // A copy of the caller's object, so the caller's instance keeps its own Id.
                Elemento duplicateElemento = Newtonsoft.Json.JsonConvert.DeserializeObject<Elemento>(Newtonsoft.Json.JsonConvert.SerializeObject(elemento));
                // With the source Id still set, insert-or-replace would target the source's key;
                // clearing it lets the insert store the copy as a row of its own.
                duplicateElemento.Id = null;
                // CreateElemento catches its own errors, so a failed insert comes back as null
                // with StatusMessage set, and this method's catch only sees serialization errors.
                return await CreateElemento(duplicateElemento);

            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to duplicate elemento: {0}. Error: {1}", elemento.Descrizione, ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Same copy-and-insert steps as DuplicateElemento; Elemento rows are not involved here,
        /// only the Solaio row itself.
        /// </summary>
        public async Task<Solaio> DuplicateSolaio(Solaio solaio)
        {
            try
            {
                // Copied as the element and wall are: the caller's Solaio keeps its own Id.
                Solaio duplicateSolaio = Newtonsoft.Json.JsonConvert.DeserializeObject<Solaio>(Newtonsoft.Json.JsonConvert.SerializeObject(solaio));
                duplicateSolaio.Id = null;
                return await CreateSolaio(duplicateSolaio);
            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to duplicate solaio: {0}. Error: {1}", solaio.Descrizione, ex.Message);
                return null;
            }
        }
        /// <summary>
        /// Copies the Parete row, then copies each Elemento of the source onto the new Parete,
        /// returning the new Parete or null if an exception reaches the catch.
        /// </summary>
        public async Task<Parete> DuplicateParete(Parete parete)
        {
            try
            {
                // The source Id is captured here; the child lookup below depends on it.
                var pareteId = parete.Id;
                // A copy of the passed Parete, so after CreateParete the caller's object keeps its Id.
                Parete duplicateParete = Newtonsoft.Json.JsonConvert.DeserializeObject<Parete>(Newtonsoft.Json.JsonConvert.SerializeObject(parete));
                duplicateParete.Id = null;
                // The loop below reads duplicateParete.Id, so it needs the key the insert gave the
                // copy; if CreateParete returns null and elements exist, reading Id throws and the
                // catch returns null.
                duplicateParete = await CreateParete(duplicateParete);

                // Queried by the source's Id, saved before the copy was made, so the source's
                // elements are found, not the copy's.
                var elementi = GetAllElemento(pareteId);
                elementi.Wait();
                foreach (var elemento in elementi.Result)
                {
                    // Only the fetched in-memory object changes; DuplicateElemento copies it with
                    // this PareteId and inserts the copy. Say source Parete 7 has elements 20 and
                    // 21 and the copy gets Id 9: two new Elemento rows point to 9, while rows 20
                    // and 21 in the database still point to 7.
                    elemento.PareteId = duplicateParete.Id;
                    // The result is ignored, so a failed element copy sets StatusMessage and the
                    // loop goes on with the remaining elements.
                    await DuplicateElemento(elemento);
                }
                return duplicateParete;
            }
            catch (Exception ex)
            {
                StatusMessage = string.Format("Failed to duplicate parete: {0}. Error: {1}", parete.Descrizione, ex.Message);
                return null;
            }
        }



        /// <summary>
        /// Not async: the lookup and the child delete are blocked on with Wait(), so their
        /// exceptions are thrown straight to the caller rather than stored in the returned task.
        /// </summary>
        public Task<int> DeletePratica(Pratica pratica)
        {
            var datigenerali = GetDatiGenerali(pratica.Id);
            datigenerali.Wait();
            // The child delete ends before the case row is deleted; a case without general data
            // has none to delete.
            if (datigenerali.Result != null)
                DeleteDatiGenerali(datigenerali.Result).Wait();
            // The task of the final delete is returned unawaited; its int is the number of rows
            // removed.
            return conn.DeleteAsync(pratica);
        }

        /// <summary>
        /// Deletes the single row by its primary key; nothing else refers to it in this class.
        /// </summary>
        public Task<int> DeleteZonaConfinante(ZonaConfinante zonaConfinante)
        {
            return conn.DeleteAsync(zonaConfinante);
        }
        /// <summary>
        /// Deletes bottom-up: each Vano with its Solaio, Parete and Elemento rows, then the four
        /// per-zone records, then the Zona row. Each step finishes before the next, so if one
        /// throws, the steps already done stay done and the Zona row remains.
        /// </summary>
        public Task<int> DeleteZona(Zona zona)
        {
            var vani = GetAllVano(zona.Id);
            vani.Wait();
            foreach (var vano in vani.Result)
            {
                // Each DeleteVano call blocks on its child queries and its own delete.
                DeleteVano(vano).Wait();
            }
            var capacitaTermica = GetCapacitaTermica(zona.Id);
            capacitaTermica.Wait();
            // GetCapacitaTermica yields null when the zone has no record, and then nothing is
            // deleted; the same applies to the three lookups that follow.
            if (capacitaTermica.Result != null)
                DeleteCapacitaTermica(capacitaTermica.Result).Wait();

            var emissione = GetEmissione(zona.Id);
            emissione.Wait();
            if (emissione.Result != null)
                DeleteEmissione(emissione.Result).Wait();

            var regolazione = GetRegolazione(zona.Id);
            regolazione.Wait();
            if (regolazione.Result != null)
                DeleteRegolazione(regolazione.Result).Wait();

            var ventilazione = GetVentilazione(zona.Id);
            ventilazione.Wait();
            if (ventilazione.Result != null)
                DeleteVentilazione(ventilazione.Result).Wait();

            // Only this last delete is returned as a pending task; all child deletes have
            // completed by now.
            return conn.DeleteAsync(zona);
        }

        /// <summary>
        /// Plain single-row deletes by primary key, down to DeleteVentilazione; DeletePratica and
        /// DeleteZona call them after their lookups.
        /// </summary>
        public Task<int> DeleteDatiGenerali(DatiGenerali datiGenerali)
        {
            return conn.DeleteAsync(datiGenerali);
        }
        public Task<int> DeleteCapacitaTermica(CapacitaTermica capacitaTermica)
        {
            return conn.DeleteAsync(capacitaTermica);
        }
        public Task<int> DeleteEmissione(Emissione emissione)
        {
            return conn.DeleteAsync(emissione);
        }
        public Task<int> DeleteRegolazione(Regolazione regolazione)
        {
            return conn.DeleteAsync(regolazione);
        }
        public Task<int> DeleteVentilazione(Ventilazione ventilazione)
        {
            return conn.DeleteAsync(ventilazione);
        }

        /// <summary>
        /// Removes the Vano's Solaio rows, then its Parete rows through DeleteParete so their
        /// Elemento rows go too, and only then the Vano row.
        /// </summary>
        public Task<int> DeleteVano(Vano vano)
        {
            var solai = GetAllSolaio(vano.Id);
            solai.Wait();
            foreach (var solaio in solai.Result)
            {
                DeleteSolaio(solaio).Wait();
            }
            var pareti = GetAllParete(vano.Id);
            pareti.Wait();
            foreach (var parete in pareti.Result)
            {
                DeleteParete(parete).Wait();
            }

            return conn.DeleteAsync(vano);
        }

        public Task<int> DeleteSolaio(Solaio solaio)
        {
            return conn.DeleteAsync(solaio);
        }
        /// <summary>
        /// Elemento rows of this Parete are deleted one by one before the Parete itself, keeping no
        /// Elemento that points at a removed Parete.
        /// </summary>
        public Task<int> DeleteParete(Parete parete)
        {
            var elementi = GetAllElemento(parete.Id);

            elementi.Wait();
            foreach (var elemento in elementi.Result)
            {
                DeleteElemento(elemento).Wait();
            }
            return conn.DeleteAsync(parete);
        }
        /// <summary>
        /// Single-row delete by key, with no children to remove.
        /// </summary>
        public Task<int> DeleteElemento(Elemento elemento)
        {
            return conn.DeleteAsync(elemento);
        }

        /// <summary>
        /// Every Pratica row, unfiltered and unsorted.
        /// </summary>
        public Task<List<Pratica>> GetAllPratica()
        {
            return conn.Table<Pratica>().ToListAsync();
        }

        /// <summary>
        /// Resolves to the first DatiGenerali row for the Pratica, or null when there is none,
        /// which DeletePratica checks for.
        /// </summary>
        public Task<DatiGenerali> GetDatiGenerali(int? IDpratica)
        {
            return conn.Table<DatiGenerali>().Where(dati => dati.PraticaId == IDpratica).FirstOrDefaultAsync();
        }

        public Task<List<Zona>> GetAllZona(int? IDpratica)
        {
            return conn.Table<Zona>().Where(zona => zona.PraticaId == IDpratica).ToListAsync();
        }
        /// <summary>
        /// Zones of the same Pratica other than the current one: with zones 3, 4 and 5 and
        /// IDzonaCorrente 4, the result holds zones 3 and 5.
        /// </summary>
        public Task<List<Zona>> GetAllZonaConfine(int? IDpratica, int? IDzonaCorrente)
        {
            return conn.Table<Zona>().Where(zona => zona.PraticaId == IDpratica).Where(zona => zona.Id != IDzonaCorrente).ToListAsync();
        }
        /// <summary>
        /// Filtered only by Pratica, unlike GetAllZonaConfine, which reads the Zona table.
        /// </summary>
        public Task<List<ZonaConfinante>> GetAllZonaConfinante(int? IDpratica)
        {
            return conn.Table<ZonaConfinante>().Where(zonaConfinante => zonaConfinante.PraticaId == IDpratica).ToListAsync();
        }

        /// <summary>
        /// Resolves to null when no Zona has that Id.
        /// </summary>
        public Task<Zona> GetZona(int? IDzona)
        {
            return conn.Table<Zona>().Where(zona => zona.Id == IDzona).FirstOrDefaultAsync();
        }

        public Task<ZonaConfinante> GetZonaConfinante(int? IDzona)
        {
            return conn.Table<ZonaConfinante>().Where(zona => zona.Id == IDzona).FirstOrDefaultAsync();
        }
        /// <summary>
        /// All Vano rows of one Zona; DeleteZona uses it to find what to delete.
        /// </summary>
        public Task<List<Vano>> GetAllVano(int? IDzona)
        {
            return conn.Table<Vano>().Where(vano => vano.ZonaId == IDzona).ToListAsync();
        }
        /// <summary>
        /// Resolves to null when the zone has no record; if several rows match, only the first one
        /// SQLite returns is used, and the same holds for the three lookups below.
        /// </summary>
        public Task<CapacitaTermica> GetCapacitaTermica(int? IDzona)
        {
            return conn.Table<CapacitaTermica>().Where(dati => dati.ZonaId == IDzona).FirstOrDefaultAsync();
        }
        public Task<Emissione> GetEmissione(int? IDzona)
        {
            return conn.Table<Emissione>().Where(dati => dati.ZonaId == IDzona).FirstOrDefaultAsync();
        }
        public Task<Regolazione> GetRegolazione(int? IDzona)
        {
            return conn.Table<Regolazione>().Where(dati => dati.ZonaId == IDzona).FirstOrDefaultAsync();
        }
        public Task<Ventilazione> GetVentilazione(int? IDzona)
        {
            return conn.Table<Ventilazione>().Where(dati => dati.ZonaId == IDzona).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Used by DeleteVano; resolves to an empty list when the Vano has no Solaio rows.
        /// </summary>
        public Task<List<Solaio>> GetAllSolaio(int? IDvano)
        {
            return conn.Table<Solaio>().Where(solaio => solaio.VanoId == IDvano).ToListAsync();
        }

        public Task<List<Parete>> GetAllParete(int? IDvano)
        {
            return conn.Table<Parete>().Where(parete => parete.VanoId == IDvano).ToListAsync();
        }

        /// <summary>
        /// Used by both DeleteParete and DuplicateParete to find a Parete's children by PareteId.
        /// </summary>
        public Task<List<Elemento>> GetAllElemento(int? IDparete)
        {
            return conn.Table<Elemento>().Where(elemento => elemento.PareteId == IDparete).ToListAsync();
        }

        /// <summary>
        /// The two Where calls combine, so a Foto must match both the Tipologia text and the
        /// TipologiaId.
        /// </summary>
        public Task<List<Foto>> GetAllFoto(string Tipologia, int IDtipologia)
        {
            return conn.Table<Foto>().Where(foto => foto.Tipologia == Tipologia).Where(foto => foto.TipologiaId == IDtipologia).ToListAsync();
        }

        /// <summary>
        /// Returns the rows seeded in the constructor, together with any added later, with no
        /// ordering applied; the four lookup getters below work the same way.
        /// </summary>
        public Task<List<CaratteristicaParete>> GetAllCaratteristicaParete()

        {
            return conn.Table<CaratteristicaParete>().ToListAsync();
        }
        public Task<List<CaratteristicaSolaio>> GetAllCaratteristicaSolaio()

        {
            return conn.Table<CaratteristicaSolaio>().ToListAsync();
        }
        public Task<List<CaratteristicaInfisso>> GetAllCaratteristicaInfisso()

        {
            return conn.Table<CaratteristicaInfisso>().ToListAsync();
        }
        public Task<List<CaratteristicaPorta>> GetAllCaratteristicaPorta()

        {
            return conn.Table<CaratteristicaPorta>().ToListAsync();
        }
        public Task<List<CaratteristicaCassonetto>> GetAllCaratteristicaCassonetto()

        {
            return conn.Table<CaratteristicaCassonetto>().ToListAsync();
        }
    }
}
