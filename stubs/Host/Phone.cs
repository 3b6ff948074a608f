// Stand-in for the phone (no renderer): starts RenteTix as a phone's start code would, raises the
// pages' Appearing and Disappearing as they are pushed and popped, answers alerts, and works as a
// plain text screen over the current page's bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using FreshMvvm;
using Plugin.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace RenteTix.Host
{
    public class Phone
    {
        static Phone _running;
        static readonly FieldInfo PropertiesField = typeof(BindableObject).GetField("_properties", BindingFlags.Instance | BindingFlags.NonPublic);

        readonly PhoneSynchronizationContext _context = new PhoneSynchronizationContext();
        readonly TextWriter _output;
        readonly Func<string> _readAnswer;
        Page _shown;

        /// <summary>
        /// Starts the app with its database and settings in dataFolder. An alert with two buttons
        /// takes its answer (y or n) from readAnswer.
        /// </summary>
        public Phone(string dataFolder, TextWriter output, Func<string> readAnswer)
        {
            _output = output;
            _readAnswer = readAnswer;
            Directory.CreateDirectory(dataFolder);
            if (_running != null)
                MessagingCenter.Unsubscribe<Page, AlertArguments>(_running, Page.AlertSignalName);
            _running = this;
            Device.PlatformServices = new PlatformServices(_context, uri => _output.WriteLine("[open] " + uri));
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Alert(alert));
            CrossSettings.Current = new FileSettings(Path.Combine(dataFolder, "settings.json"));
            Repository = new Repository(Path.Combine(dataFolder, "RenteTix.db3"));
            FreshIOC.Container.Register(Repository);
            _context.Run(() =>
            {
                App = new App();
                Navigation.Pushed += (s, e) => Show();
                Navigation.Popped += (s, e) => Show();
                Navigation.PoppedToRoot += (s, e) => Show();
                Navigation.IsPlatformEnabled = true;
                Show();
            }, Timeout);
        }

        public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(30);

        public Repository Repository { get; }

        public App App { get; private set; }

        public NavigationPage Navigation => (NavigationPage)App.MainPage;

        public Page CurrentPage => Navigation.CurrentPage;

        public object PageModel => CurrentPage.BindingContext;

        /// <summary>The pages of the navigation stack, root first.</summary>
        public IReadOnlyList<Page> Stack => Navigation.Navigation.NavigationStack;

        /// <summary>
        /// Only the NavigationPage's Pushed, Popped and PoppedToRoot events call this, so a page
        /// pushed with PushModalAsync never gets Appearing here and CurrentPage stays on the page
        /// beneath it, whereas on a phone the modal page is shown and raises Appearing.
        /// </summary>
        void Show()
        {
            var top = CurrentPage;
            if (top == _shown)
                return;
            _shown?.SendDisappearing();
            _shown = top;
            top.IsPlatformEnabled = true;
            // As after a phone's page animation, the page appears once the work that the page
            // before it started on leaving (its save) has ended.
            _context.WhenIdle(() =>
            {
                if (CurrentPage == top)
                    top.SendAppearing();
            });
        }

        void Alert(AlertArguments alert)
        {
            var buttons = string.Join("/", new[] { alert.Accept, alert.Cancel }.Where(b => b != null));
            _output.WriteLine("[alert] " + alert.Title + ": " + alert.Message + " [" + buttons + "]");
            // An alert with only a cancel button completes at once with false and reads no answer,
            // where a phone keeps it open until the button is tapped.
            if (alert.Accept == null)
            {
                alert.SetResult(false);
                return;
            }
            var answer = _readAnswer()?.Trim() ?? "";
            _output.WriteLine("> " + answer);
            // A two-button alert counts as accepted only when the answer begins with y in either
            // case; an empty or null answer cancels it, where a phone returns the button that was
            // tapped.
            alert.SetResult(answer.StartsWith("y", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// One action of the text screen: "Command", "Command row", "Value = text", "select row"
        /// or "back". Returns false for a line that names nothing on the page.
        /// </summary>
        public bool Do(string line)
        {
            line = line.Trim();
            var done = true;
            _context.Run(() => done = Act(line), Timeout);
            return done;
        }

        bool Act(string line)
        {
            if (line == "back")
                return Navigation.SendBackButtonPressed();
            var equals = line.IndexOf('=');
            if (equals > 0)
                return SetValue(line.Substring(0, equals).Trim(), line.Substring(equals + 1).Trim());
            var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return false;
            object row = null;
            if (words.Length == 2)
            {
                var found = Row(words[1]);
                if (found == null)
                    return false;
                row = found.Value.Item;
                if (words[0] == "select")
                {
                    found.Value.List.SelectedItem = row;
                    return true;
                }
            }
            var command = PageModel?.GetType().GetProperty(words[0])?.GetValue(PageModel) as ICommand;
            if (command == null || !command.CanExecute(row))
                return false;
            command.Execute(row);
            return true;
        }

        bool SetValue(string name, string text)
        {
            foreach (var (element, property, binding) in Bindings(Elements(CurrentPage)))
            {
                if (binding.Path != name || !(binding.Mode == BindingMode.TwoWay || binding.Mode == BindingMode.Default && property.DefaultBindingMode == BindingMode.TwoWay))
                    continue;
                element.SetValue(property, property.ReturnType == typeof(bool) ? (object)bool.Parse(text) : text);
                return true;
            }
            var target = PageModel?.GetType().GetProperty(name);
            if (target?.SetMethod == null)
                return false;
            target.SetValue(PageModel, Convert.ChangeType(text, target.PropertyType));
            return true;
        }

        (ListView List, object Item)? Row(string number)
        {
            if (!int.TryParse(number, out var n))
                return null;
            foreach (var list in Elements(CurrentPage).OfType<ListView>())
            {
                var items = Items(list);
                if (n <= items.Count)
                    return n < 1 ? ((ListView, object)?)null : (list, items[n - 1]);
                n -= items.Count;
            }
            return null;
        }

        static List<object> Items(ListView list) => list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        /// <summary>
        /// The current page as the text screen shows it: its title, its bound values, each list as
        /// numbered rows (as their templates show them) and the commands it binds.
        /// </summary>
        public ScreenView Read()
        {
            var page = CurrentPage;
            var view = new ScreenView { Title = page.Title };
            var elements = Elements(page).ToList();
            var values = new List<string>();
            foreach (var (element, property, binding) in Bindings(elements))
            {
                var name = binding.Path.Split('.').Last();
                if (property.ReturnType == typeof(ICommand))
                    view.Commands.Add(name);
                else if (!(element is ListView) && !binding.Path.Contains('.') && binding.Path != ".")
                    values.Add(name);
            }
            foreach (var name in values.Distinct())
            {
                try
                {
                    view.Values[name] = Convert.ToString(PageModel?.GetType().GetProperty(name)?.GetValue(PageModel));
                }
                catch (Exception e)
                {
                    view.Values[name] = "(" + (e.InnerException ?? e).GetType().Name + ")";
                }
            }
            foreach (var list in elements.OfType<ListView>())
            {
                var source = Bindings(new[] { list }).FirstOrDefault(b => b.Property == ListView.ItemsSourceProperty).Binding?.Path;
                var rows = view.Lists[source ?? "rows"] = new List<string>();
                foreach (var item in Items(list))
                {
                    var cell = list.ItemTemplate?.CreateContent() as Cell;
                    var shown = item.ToString();
                    if (cell != null)
                    {
                        cell.BindingContext = item;
                        var cellElements = Elements(cell).ToList();
                        shown = string.Join(" ", cellElements.OfType<TextCell>().Select(c => c.Text).Concat(cellElements.OfType<Label>().Select(l => l.Text)));
                        view.Commands.AddRange(Bindings(cell.ContextActions).Where(b => b.Property.ReturnType == typeof(ICommand)).Select(b => b.Binding.Path.Split('.').Last()));
                    }
                    rows.Add(shown);
                }
            }
            view.Commands = view.Commands.Distinct().ToList();
            return view;
        }

        public string Screen()
        {
            var view = Read();
            var text = new StringBuilder();
            text.AppendLine("== " + view.Title + " ==");
            foreach (var value in view.Values)
                text.AppendLine(value.Key + " = " + value.Value);
            var row = 0;
            foreach (var list in view.Lists)
            {
                text.AppendLine(list.Key + ":");
                foreach (var shown in list.Value)
                    text.AppendLine("  " + ++row + ". " + shown);
            }
            text.AppendLine("commands: " + string.Join(", ", view.Commands));
            return text.ToString();
        }

        static IEnumerable<(BindableObject Element, BindableProperty Property, Binding Binding)> Bindings(IEnumerable<BindableObject> elements)
        {
            foreach (var element in elements)
                foreach (var context in ((IDictionary)PropertiesField.GetValue(element)).Values)
                    if (context.GetType().GetField("Binding").GetValue(context) is Binding binding)
                        yield return (element, (BindableProperty)context.GetType().GetField("Property").GetValue(context), binding);
        }

        /// <summary>The elements of a page or cell, without the rows of its lists.</summary>
        static IEnumerable<BindableObject> Elements(BindableObject node)
        {
            if (node == null)
                yield break;
            yield return node;
            IEnumerable<BindableObject> children = Enumerable.Empty<BindableObject>();
            switch (node)
            {
                case TabbedPage tabbed: children = tabbed.Children; break;
                case ContentPage page: children = new[] { page.Content }; break;
                case ContentView view: children = new[] { view.Content }; break;
                case ScrollView scroll: children = new[] { scroll.Content }; break;
                case Layout<View> layout: children = layout.Children; break;
                case TableView table: children = table.Root.SelectMany(section => section); break;
                case ViewCell cell: children = new[] { cell.View }; break;
                case ListView list: children = new[] { list.Header as BindableObject }; break;
            }
            if (node is View v)
                children = children.Concat(v.GestureRecognizers.OfType<BindableObject>());
            foreach (var child in children)
                foreach (var element in Elements(child))
                    yield return element;
        }
    }

    public class ScreenView
    {
        public string Title;
        public Dictionary<string, string> Values = new Dictionary<string, string>();
        /// <summary>Each list by the name of its items; rows are numbered across the lists, in this order.</summary>
        public Dictionary<string, List<string>> Lists = new Dictionary<string, List<string>>();
        public List<string> Commands = new List<string>();
    }
}
