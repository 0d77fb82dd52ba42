// Stand-in for the phone's platform and screen. It gives Xamarin.Forms its platform services, runs
// a main-thread loop with a SynchronizationContext, and sends Appearing/Disappearing when the shown
// page changes, as a phone's renderer does. Its screen is the console: whenever what is shown
// changes it prints the page's title and its visible controls, numbered. Its touch is typed lines:
// "tap N", "type N text", "back"; while a dialog is open the next line answers it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs
{
    public class Host
    {
        public static Host Current { get; private set; }

        readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        readonly Queue<(string Text, TaskCompletionSource<string> Answer)> _dialogs = new Queue<(string, TaskCompletionSource<string>)>();
        readonly Dictionary<object, Cell> _cells = new Dictionary<object, Cell>();
        readonly TextWriter _out;
        readonly Thread _thread;
        Page _shown;

        /// <summary>
        /// The numbered controls of the last screen printed, from 1.
        /// </summary>
        public List<Element> Controls { get; } = new List<Element>();

        public string Screen { get; private set; } = "";

        public Thread MainThread => _thread;

        public Host(TextWriter output)
        {
            _out = output;
            Current = this;
            // A phone's personal folder always exists; here it is $HOME/Documents.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.DoNotVerify));
            Device.PlatformServices = new PlatformServices(this);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            _thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public void Print(string line)
        {
            lock (_out)
            {
                _out.WriteLine(line);
                _out.Flush();
            }
        }

        public void Post(Action action)
        {
            _queue.Add(action);
        }

        /// <summary>
        /// Runs the action on the main thread and waits for it.
        /// </summary>
        public T Invoke<T>(Func<T> func)
        {
            if (Thread.CurrentThread == _thread)
            {
                return func();
            }
            var done = new TaskCompletionSource<T>();
            Post(() =>
            {
                try { done.SetResult(func()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action action)
        {
            Invoke(() => { action(); return true; });
        }

        /// <summary>
        /// Shows a dialog; the next input line is its answer.
        /// </summary>
        public Task<string> Ask(string text, params string[] buttons)
        {
            var answer = new TaskCompletionSource<string>();
            var shown = "[dialog] " + text + (buttons.Length > 0 ? "  (" + string.Join(" / ", buttons) + ")" : "");
            lock (_dialogs)
            {
                _dialogs.Enqueue((shown, answer));
            }
            Print(shown);
            return answer.Task;
        }

        public string Dialog
        {
            get { lock (_dialogs) { return _dialogs.Count > 0 ? _dialogs.Peek().Text : null; } }
        }

        /// <summary>
        /// Reads lines until the input ends.
        /// </summary>
        public void Run(TextReader input)
        {
            string line;
            while ((line = input.ReadLine()) != null)
            {
                Input(line);
            }
        }

        /// <summary>
        /// Returns once the screen shows what the line did at once.
        /// </summary>
        public void Input(string line)
        {
            Invoke(() => Handle(line.Trim()));
            Invoke(Refresh);
        }

        void Handle(string line)
        {
            lock (_dialogs)
            {
                if (_dialogs.Count > 0)
                {
                    _dialogs.Dequeue().Answer.SetResult(line);
                    return;
                }
            }
            var words = line.Split(new[] { ' ' }, 3);
            Element control = null;
            if (words.Length > 1 && int.TryParse(words[1], out var n) && n >= 1 && n <= Controls.Count)
            {
                control = Controls[n - 1];
            }
            if (words[0] == "back")
            {
                Back();
            }
            else if (words[0] == "tap" && control != null)
            {
                Tap(control);
            }
            else if (words[0] == "type" && control is InputView input)
            {
                input.Text = words.Length > 2 ? words[2] : "";
            }
            else
            {
                Print("? tap N | type N text | back");
            }
        }

        void Tap(Element control)
        {
            switch (control)
            {
                case Button button:
                    // Clicked is raised directly, without the Pressed and Released events that a
                    // phone's touch also sends.
                    button.SendClicked();
                    break;
                case Page tab when tab.Parent is TabbedPage tabs:
                    tabs.CurrentPage = tab;
                    break;
                case Cell cell when cell.Parent is ListView list:
                    list.NotifyRowTapped(Items(list).IndexOf(cell.BindingContext), cell);
                    break;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    {
                        gesture.SendTapped(view);
                    }
                    break;
                case Element inner when inner.Parent != null:
                    // A touch inside a row taps the row.
                    Tap(inner.Parent);
                    break;
            }
        }

        /// <summary>
        /// Pops directly without calling the page's OnBackButtonPressed, which Xamarin.Forms on
        /// Android calls first, so a page's own back handling has no effect in this stub.
        /// </summary>
        void Back()
        {
            if (PopupNavigation.Instance.PopupStack.Count > 0)
            {
                PopupNavigation.Instance.PopAsync();
                return;
            }
            var navigation = Chain(Application.Current?.MainPage).OfType<NavigationPage>().LastOrDefault(p => p.StackDepth > 1);
            // On a phone, the hardware back button still pops a page that hides its back arrow,
            // and at the root it leaves the app; this stub pops nothing in either case.
            if (navigation == null || !NavigationPage.GetHasBackButton(navigation.CurrentPage))
            {
                Print("(no back button)");
                return;
            }
            navigation.PopAsync();
        }

        static IEnumerable<Page> Chain(Page page)
        {
            while (page != null)
            {
                yield return page;
                page = page is NavigationPage navigation ? navigation.CurrentPage : page is TabbedPage tabs ? tabs.CurrentPage : null;
            }
        }

        void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(new MainContext(this));
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // Exceptions are printed and the loop goes on, whereas on a phone an unhandled
                    // exception on the main thread ends the app.
                    Print("[error] " + e);
                }
                if (_queue.Count == 0)
                {
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Brings the screen up to date on the main thread; what the app throws meanwhile is
        /// printed.
        /// </summary>
        public void Refresh()
        {
            try
            {
                Show();
            }
            catch (Exception e)
            {
                Print("[error] " + e);
            }
        }

        /// <summary>
        /// Sends Appearing/Disappearing when the shown page changed and prints the screen when it
        /// looks different.
        /// </summary>
        void Show()
        {
            var chain = Chain(Application.Current?.MainPage).ToList();
            var popups = PopupNavigation.Instance.PopupStack;
            var shown = popups.Count > 0 ? popups[popups.Count - 1] : chain.LastOrDefault();
            // Appearing and Disappearing are sent only when the top page differs at a refresh, so
            // a page pushed and popped between two refreshes gets neither, unlike on a phone.
            if (shown != _shown)
            {
                _shown?.SendDisappearing();
                _shown = shown;
                _cells.Clear();
                Screen = "";
                shown?.SendAppearing();
                if (_queue.Count > 0)
                {
                    return;
                }
            }
            if (shown == null)
            {
                return;
            }
            var text = new StringBuilder();
            var controls = new List<Element>();
            text.AppendLine("== " + shown.Title);
            if (popups.Count == 0)
            {
                foreach (var tab in chain.OfType<TabbedPage>().SelectMany(t => t.Children))
                {
                    Add(text, controls, tab, "[tab] " + tab.Title);
                }
            }
            if (shown is ContentPage content)
            {
                Render(text, controls, content.Content, Names(shown));
            }
            Controls.Clear();
            Controls.AddRange(controls);
            if (text.ToString() != Screen)
            {
                Screen = text.ToString();
                Print(Screen.TrimEnd());
            }
        }

        static void Add(StringBuilder text, List<Element> controls, Element control, string line)
        {
            controls.Add(control);
            text.AppendLine($"{controls.Count}. {line}");
        }

        /// <summary>
        /// The x:Name of each named view of a page or a custom view.
        /// </summary>
        static Dictionary<object, string> Names(object owner)
        {
            var names = new Dictionary<object, string>();
            foreach (var field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
            {
                if (typeof(View).IsAssignableFrom(field.FieldType) && field.GetValue(owner) is View view && !names.ContainsKey(view))
                {
                    names[view] = field.Name;
                }
            }
            return names;
        }

        static System.Collections.IList Items(ListView list)
        {
            return list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
        }

        void Render(StringBuilder text, List<Element> controls, Element element, Dictionary<object, string> names)
        {
            if (element == null || element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            if (element is ContentView custom && custom.GetType().Assembly != typeof(View).Assembly)
            {
                foreach (var name in Names(custom))
                {
                    names[name.Key] = name.Value;
                }
            }
            if (element is View tappable && tappable.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                Add(text, controls, tappable, "[tap] " + (names.TryGetValue(tappable, out var name) ? name : tappable.GetType().Name));
                if (!(element is Layout))
                {
                    return;
                }
            }
            // Only the control types below are drawn and numbered; others, such as switches or
            // pickers, are neither shown nor tappable in this stub.
            switch (element)
            {
                case Label label:
                    Add(text, controls, label, label.Text ?? label.FormattedText?.ToString());
                    return;
                case InputView input:
                    var shown = input is Entry entry && entry.IsPassword ? new string('*', input.Text?.Length ?? 0) : input.Text;
                    var placeholder = string.IsNullOrEmpty(input.Text) && !string.IsNullOrEmpty(input.Placeholder) ? $"({input.Placeholder})" : "";
                    Add(text, controls, input, $"[{input.GetType().Name.ToLowerInvariant()}] {shown}{placeholder}");
                    return;
                case Button button:
                    Add(text, controls, button, $"[button] {button.Text}");
                    return;
                case Image image:
                    if (image.Source is FileImageSource file)
                    {
                        Add(text, controls, image, $"[image] {file.File}");
                    }
                    return;
                case WebView web:
                    Add(text, controls, web, $"[web] {(web.Source as UrlWebViewSource)?.Url ?? (web.Source as HtmlWebViewSource)?.Html}");
                    return;
                case ListView list:
                    foreach (var item in Items(list))
                    {
                        Render(text, controls, RowCell(list, item), names);
                    }
                    return;
                case TextCell textCell:
                    Add(text, controls, textCell, $"[row] {textCell.Text}" + (string.IsNullOrEmpty(textCell.Detail) ? "" : " - " + textCell.Detail));
                    return;
                case ViewCell viewCell:
                    Add(text, controls, viewCell, "[row]");
                    Render(text, controls, viewCell.View, names);
                    return;
            }
            if (element is Layout)
            {
                foreach (var child in ((IElementController)element).LogicalChildren)
                {
                    Render(text, controls, child, names);
                }
            }
        }

        /// <summary>
        /// A row's cell stays while its page is shown, so what is typed in it goes on to its item.
        /// </summary>
        Cell RowCell(ListView list, object item)
        {
            if (!_cells.TryGetValue(item, out var cell))
            {
                var template = list.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : list.ItemTemplate;
                cell = template?.CreateContent() as Cell ?? new TextCell { Text = item?.ToString() };
                cell.BindingContext = item;
                cell.Parent = list;
                _cells[item] = cell;
            }
            return cell;
        }

        class MainContext : SynchronizationContext
        {
            readonly Host _host;

            public MainContext(Host host)
            {
                _host = host;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                _host.Post(() => d(state));
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                _host.Invoke(() => d(state));
            }
        }
    }
}
