// The phone stand-in: starts the app as the Android activity would, shows the page on top as text and
// plays the user's finger: tap, type, date, tab, menu and back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DailyHoroscopeMobile;
using DailyHoroscopeMobile.Interfaces;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Host
{
    public class Phone
    {
        static readonly TimeSpan WorkLimit = TimeSpan.FromSeconds(30);

        readonly MainLoop loop = new MainLoop();
        readonly PlatformServices services;

        public Application App { get; }

        /// <summary>True once the app has closed itself or back has left it.</summary>
        public bool Ended => services.QuitRequested;

        /// <summary>
        /// Starts the app. A page name (and its constructor's text arguments) opens that page on top,
        /// for the pages that nothing in the app opens: a popup as a popup, any other page modally.
        /// </summary>
        public Phone(params string[] startPage)
        {
            // Forms.Init's part: the XAML loader and the app are loaded before DependencyService
            // first looks for the services they register.
            _ = new[] { typeof(Xamarin.Forms.Xaml.Extensions).Assembly, typeof(App).Assembly };
            services = new PlatformServices(loop);
            Device.PlatformServices = services;
            Device.Info = new PhoneScreen();
            // Idiom is always Phone in this stub, unlike Xamarin.Forms on Android, which reports
            // Tablet on a device whose smallest screen width is 600 dp or more.
            Device.SetIdiom(TargetIdiom.Phone);
            Ticker.SetDefault(services.CreateTicker());
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesStore());
            DependencyService.RegisterSingleton<IAdInterstitial>(new AdInterstitial());
            AppInfo.PackageName = "com.example.dailyhoroscope";
            PopupNavigation.Instance.PopAllAsync(false);
            Run(() =>
            {
                var app = new App();
                app.SendStart();
                ((IPageController)app.MainPage).SendAppearing();
            });
            App = Application.Current;
            if (startPage.Length > 0)
                Run(() => Open(startPage[0], startPage.Skip(1).ToArray()));
        }

        void Run(Action action)
        {
            loop.Post(_ => action(), null);
            loop.RunUntilIdle(WorkLimit);
        }

        void Open(string name, object[] arguments)
        {
            Type type = typeof(App).Assembly.GetTypes().Single(t => t.Name == name && typeof(Page).IsAssignableFrom(t));
            var page = (Page)Activator.CreateInstance(type, arguments);
            if (page is PopupPage popup)
                PopupNavigation.Instance.PushAsync(popup);
            else
                App.MainPage.Navigation.PushModalAsync(page);
        }

        /// <summary>Carries out one typed command; answers what went wrong, or null.</summary>
        public string Do(string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            string error = null;
            Run(() => error = words[0] switch
            {
                "tap" => Tap(rest),
                "type" => Type(rest),
                "date" => SetDate(rest),
                "tab" => Tab(rest),
                "menu" => Menu(),
                "back" => Back(),
                _ => "unknown command: " + words[0],
            });
            return error;
        }

        /// <summary>The pages from the main page (or the top modal or popup) down to the one shown.</summary>
        List<Page> Shown()
        {
            var chain = new List<Page>();
            Page page = PopupNavigation.Instance.PopupStack.LastOrDefault()
                ?? (Page)App.MainPage.Navigation.ModalStack.LastOrDefault()
                ?? App.MainPage;
            while (page != null)
            {
                chain.Add(page);
                page = page switch
                {
                    NavigationPage navigation => navigation.CurrentPage,
                    MasterDetailPage master => master.IsPresented ? master.Master : master.Detail,
                    TabbedPage tabs => tabs.CurrentPage,
                    _ => null,
                };
            }
            return chain;
        }

        /// <summary>The page on top as text: its name and title, tabs, then what it shows, in order.</summary>
        public string Screen()
        {
            List<Page> chain = Shown();
            Page page = chain.Last();
            var text = new StringBuilder();
            text.AppendLine($"=== {page.GetType().Name}{(string.IsNullOrEmpty(page.Title) ? "" : ": " + page.Title)} ===");
            foreach (TabbedPage tabs in chain.OfType<TabbedPage>())
                text.AppendLine("tabs: " + string.Join(" ", tabs.Children.Select(tab => tab == tabs.CurrentPage ? $"[{tab.Title}]" : tab.Title)));
            foreach (Element element in Visible(page))
            {
                string shown = Describe(element);
                if (shown != null)
                    text.AppendLine(shown);
                if (element is ListView list)
                    foreach (Cell cell in list.TemplatedItems)
                        text.AppendLine("- " + RowText(cell));
            }
            return text.ToString();
        }

        static string Describe(Element element) => element switch
        {
            Label label when !string.IsNullOrEmpty(label.Text) => label.Text,
            Button button => $"[{button.Text}]",
            ImageButton imageButton => $"({imageButton.StyleId})",
            Image image when image.StyleId != null => $"<{image.StyleId}: {(image.Source as FileImageSource)?.File}>",
            Entry entry => $"{{{NameOf(entry)}: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}}}",
            SearchBar search => $"{{{NameOf(search)}: {search.Text}}}",
            DatePicker picker => $"{{{NameOf(picker)}: {picker.Date:yyyy-MM-dd}}}",
            _ => null,
        };

        static string NameOf(VisualElement element) => element.StyleId ?? element.ClassId;

        static string RowText(Cell cell) => cell switch
        {
            TextCell textCell => textCell.Text,
            ViewCell viewCell => string.Join(" | ", Visible(viewCell.View).OfType<Label>().Select(label => label.Text)),
            _ => cell.ToString(),
        };

        /// <summary>The element and its visible descendants, the page's title view first.</summary>
        static IEnumerable<Element> Visible(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                yield break;
            yield return element;
            var children = new List<Element>();
            if (element is Page page && NavigationPage.GetTitleView(page) is View titleView)
                children.Add(titleView);
            children.AddRange(((IElementController)element).LogicalChildren);
            foreach (Element child in children)
                foreach (Element descendant in Visible(child))
                    yield return descendant;
        }

        IEnumerable<Element> OnScreen() => Visible(Shown().Last());

        string Tap(string target)
        {
            foreach (Element element in OnScreen())
            {
                // A match fires Clicked here even when the button has IsEnabled false or
                // InputTransparent true, unlike Android, where such a button takes no touch.
                if (element is Button button && (button.Text?.Trim() == target || button.StyleId == target))
                {
                    ((IButtonController)button).SendClicked();
                    return null;
                }
                // As with the button above, a disabled ImageButton still fires Clicked here,
                // unlike on Android.
                if (element is ImageButton imageButton && imageButton.StyleId == target)
                {
                    ((IButtonController)imageButton).SendClicked();
                    return null;
                }
                if (element is Label label && label.Text?.Trim() == target && TapView(label))
                    return null;
                if (element is ListView list)
                {
                    var cells = list.TemplatedItems.ToList();
                    for (int row = 0; row < cells.Count; row++)
                    {
                        if (cells[row] is ViewCell viewCell && Visible(viewCell.View).OfType<Label>().Any(l => l.Text?.Trim() == target && TapView(l)))
                            return null;
                        if (RowText(cells[row])?.Trim() == target)
                        {
                            list.NotifyRowTapped(row, cells[row]);
                            return null;
                        }
                    }
                }
            }
            return "nothing to tap named " + target;
        }

        /// <summary>Taps the nearest view, from this one up, that has a tap gesture.</summary>
        static bool TapView(Element element)
        {
            for (; element is View view; element = element.Parent)
            {
                TapGestureRecognizer tap = view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    // One tap fires the recognizer whatever its NumberOfTapsRequired, unlike
                    // Android, where a recognizer that needs two taps waits for a double tap.
                    tap.SendTapped(view);
                    return true;
                }
            }
            return false;
        }

        string Type(string rest)
        {
            string[] parts = rest.Split(' ', 2);
            InputView input = OnScreen().OfType<InputView>().FirstOrDefault(i => NameOf(i) == parts[0]);
            if (input == null)
                return "no entry named " + parts[0];
            // Text is set directly, so MaxLength and IsReadOnly do not apply here, unlike Android,
            // where typed text is cut to MaxLength and a read-only field takes no typing.
            input.Text = parts.Length > 1 ? parts[1] : "";
            return null;
        }

        string SetDate(string rest)
        {
            string[] parts = rest.Split(' ', 2);
            DatePicker picker = OnScreen().OfType<DatePicker>().FirstOrDefault(p => NameOf(p) == parts[0]);
            if (picker == null)
                return "no date picker named " + parts[0];
            picker.Date = DateTime.ParseExact(parts[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
            return null;
        }

        string Tab(string title)
        {
            TabbedPage tabs = Shown().OfType<TabbedPage>().LastOrDefault();
            Page tab = tabs?.Children.FirstOrDefault(child => child.Title == title);
            if (tab == null)
                return "no tab " + title;
            tabs.CurrentPage = tab;
            return null;
        }

        string Menu()
        {
            MasterDetailPage master = Shown().OfType<MasterDetailPage>().LastOrDefault();
            if (master == null)
                return "no side menu here";
            master.IsPresented = true;
            return null;
        }

        /// <summary>The back key: the top popup, else the top modal page, else the main page; unhandled, it leaves the app.</summary>
        string Back()
        {
            PopupPage popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
            Page modal = App.MainPage.Navigation.ModalStack.LastOrDefault();
            if (popup != null)
            {
                if (!popup.SendBackButtonPressed())
                    PopupNavigation.Instance.PopAsync();
            }
            else if (modal != null)
            {
                if (!modal.SendBackButtonPressed())
                    App.MainPage.Navigation.PopModalAsync();
            }
            else if (!App.MainPage.SendBackButtonPressed())
                services.QuitRequested = true;
            return null;
        }
    }
}
