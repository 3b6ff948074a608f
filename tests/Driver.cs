using System;
using System.Collections.Generic;
using System.IO;
using RenteTix.Host;
using Xamarin.Forms;
using Xunit;

// Xamarin.Forms keeps static state (the platform, the current application), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenteTix.Tests
{
    /// <summary>
    /// Starts RenteTix on the phone stand-in in a new data folder and drives it as a user would.
    /// </summary>
    public class Driver
    {
        public readonly string Folder;
        public readonly StringWriter Output = new StringWriter();
        public readonly Queue<string> Answers = new Queue<string>();
        public Phone Phone;

        public Driver(string folder = null)
        {
            Folder = folder ?? Path.Combine(Path.GetTempPath(), "rentetix-" + Guid.NewGuid().ToString("N"));
            Restart();
        }

        /// <summary>
        /// A new pratica "Casa" with the zones "Giorno" and "Notte", left on the page of a new room
        /// "Camera" (14 m²) of "Notte".
        /// </summary>
        public static Driver OnNewVano()
        {
            return new Driver().Do("AddPraticaCommand", "PraticaName = Casa", "SaveCommand", "EditZoneCommand", "InsertZonaCommand", "ZonaDescrizione = Giorno", "back",
                "InsertZonaCommand", "ZonaDescrizione = Notte", "VaniCommand", "InsertVanoCommand", "VanoDescrizione = Camera", "VanoSuperficieUtile = 14");
        }

        /// <summary>Starts the app again on the same data folder.</summary>
        public Driver Restart()
        {
            Phone = new Phone(Folder, Output, () => Answers.Count > 0 ? Answers.Dequeue() : "n");
            return this;
        }

        /// <summary>Runs each line as the text screen does; each must name something on its page.</summary>
        public Driver Do(params string[] lines)
        {
            foreach (var line in lines)
                Assert.True(Phone.Do(line), "nothing on '" + Phone.CurrentPage.Title + "' answers '" + line + "'");
            return this;
        }

        public ScreenView Screen => Phone.Read();

        public string Title => Phone.CurrentPage.Title;

        public object PageModel => Phone.PageModel;

        public string Value(string name) => Screen.Values[name];

        public List<string> Rows(string list) => Screen.Lists[list];

        public IReadOnlyList<Page> Stack => Phone.Stack;

        public Repository Repository => Phone.Repository;
    }
}
