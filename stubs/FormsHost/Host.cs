// Stand-in for the phone's Xamarin.Forms platform (see README.md): it creates the app, gives its
// pages their lifecycle as a renderer does, shows dialogs, prints the screen and runs commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost
{
    public sealed class Host : IDisposable
    {
        readonly UiThread ui = new UiThread();
        readonly List<object> dialogs = new List<object>();
        readonly HashSet<Page> hooked = new HashSet<Page>();
        Application app;

        public Host(Func<Application> createApp)
        {
            Device.PlatformServices = new PlatformServices(ui);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new SystemResources());
            DependencyService.RegisterSingleton<IDeserializer>(new PropertiesFile());
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
            Screen = ui.RunUntilIdle(() =>
            {
                // Alerts, action sheets and prompts open no native dialog here. Each is only
                // queued, and its task stays unfinished until an ok, cancel, choose or answer
                // command sets its result, whereas a phone shows the dialog and lets the user tap
                // it.
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => open(alert));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, sheet) => open(sheet));
                MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, prompt) => open(prompt));
                app = createApp();
                app.ModalPushed += (sender, e) =>
                {
                    var stack = app.MainPage.Navigation.ModalStack;
                    (stack.Count > 1 ? stack[stack.Count - 2] : app.MainPage).SendDisappearing();
                    show(e.Modal);
                };
                app.ModalPopped += (sender, e) =>
                {
                    e.Modal.SendDisappearing();
                    show(root());
                };
                show(app.MainPage);
            }, render);
        }

        /// <summary>What the screen showed at start.</summary>
        public string Screen { get; }

        /// <summary>True once quit has sent the app to sleep.</summary>
        public bool Ended { get; private set; }

        /// <summary>Runs one command line; returns the screen once the app is idle, or the one line that refuses it.</summary>
        public string Run(string line)
        {
            string refusal = null;
            return ui.RunUntilIdle(() => refusal = execute(line.TrimStart().TrimEnd('\r')), () => refusal != null ? refusal + Environment.NewLine : Ended ? "" : render());
        }

        /// <summary>Runs code of the app on the UI thread, as the platform would; returns the screen once the app is idle.</summary>
        public string Run(Action action)
        {
            return ui.RunUntilIdle(action, render);
        }

        public void Dispose()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            ui.Stop();
        }

        void open(object dialog)
        {
            dialogs.Add(dialog);
            ui.OpenDialogs = dialogs.Count;
        }

        // The page at the bottom of what is on screen: the modal on top, else the main page.
        Page root()
        {
            var stack = app.MainPage.Navigation.ModalStack;
            return stack.Count > 0 ? stack[stack.Count - 1] : app.MainPage;
        }

        // The page whose views are on screen: a TabbedPage stays, a NavigationPage gives its current page.
        Page top()
        {
            Page page = root();
            while (page is NavigationPage navigation)
                page = navigation.CurrentPage;
            return page;
        }

        bool onScreen(Page page)
        {
            for (Page shown = root(); shown != null; shown = (shown as IPageContainer<Page>)?.CurrentPage)
            {
                if (shown == page)
                    return true;
            }
            return false;
        }

        void show(Page page)
        {
            for (Page shown = page; shown != null; shown = (shown as IPageContainer<Page>)?.CurrentPage)
            {
                ((IVisualElementController)shown).IsPlatformEnabled = true;
                hook(shown);
            }
            page.SendAppearing();
        }

        void hook(Page page)
        {
            if (!hooked.Add(page))
                return;
            if (page is NavigationPage navigation)
            {
                navigation.Pushed += (sender, e) =>
                {
                    var stack = navigation.Navigation.NavigationStack;
                    if (!onScreen(navigation))
                        return;
                    stack[stack.Count - 2].SendDisappearing();
                    show(e.Page);
                };
                navigation.Popped += (sender, e) =>
                {
                    if (!onScreen(navigation))
                        return;
                    e.Page.SendDisappearing();
                    show(navigation.CurrentPage);
                };
            }
            if (page is TabbedPage tabs)
            {
                tabs.PropertyChanging += (sender, e) =>
                {
                    if (e.PropertyName == nameof(TabbedPage.CurrentPage) && onScreen(tabs))
                        tabs.CurrentPage?.SendDisappearing();
                };
                tabs.CurrentPageChanged += (sender, e) =>
                {
                    if (onScreen(tabs))
                        show(tabs.CurrentPage);
                };
            }
        }

        string render()
        {
            StringBuilder screen = new StringBuilder();
            if (top() is TabbedPage tabs)
                screen.AppendLine("tabs: " + string.Join(" | ", tabs.Children.Select(tab => tab == tabs.CurrentPage ? "[" + tab.Title + "]" : tab.Title)));
            Page page = currentPage();
            screen.AppendLine($"== {page.GetType().Name} \"{page.Title}\" background {hex(page.BackgroundColor)}");
            foreach (VisualElement view in named(page))
                screen.AppendLine(describe(view));
            if (dialogs.Count > 0)
                screen.AppendLine(describe(dialogs[0]));
            return screen.ToString();
        }

        // A page without a colour of its own shows the platform's white.
        static string hex(Color color)
        {
            if (color.IsDefault)
                return "#FFFFFF";
            return "#" + string.Concat(new[] { color.R, color.G, color.B }.Select(part => ((int)Math.Round(part * 255)).ToString("X2")));
        }

        // The views below element in the order of the visual tree; a ListView's rows are its own.
        static IEnumerable<Element> descendants(Element element)
        {
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                yield return child;
                if (child is ListView)
                    continue;
                foreach (Element inner in descendants(child))
                    yield return inner;
            }
        }

        static IEnumerable<VisualElement> named(Element element)
        {
            // Views whose IsVisible or IsEnabled is false are listed too, so commands reach views
            // that a phone would hide or not let be used.
            return descendants(element).OfType<VisualElement>().Where(view => view.StyleId != null);
        }

        static string describe(VisualElement view)
        {
            string head = view.GetType().Name + " " + view.StyleId;
            switch (view)
            {
                case Label label:
                    return head + ": " + label.Text;
                case InputView input:
                    if (string.IsNullOrEmpty(input.Text))
                        return string.IsNullOrEmpty(input.Placeholder) ? head : head + ": placeholder \"" + input.Placeholder + "\"";
                    return head + ": " + (input is Entry entry && entry.IsPassword ? new string('*', input.Text.Length) : input.Text);
                case Button button:
                    return head + ": " + (string.IsNullOrEmpty(button.Text) ? (button.ImageSource as FileImageSource)?.File : button.Text);
                case Picker picker:
                    return head + ": " + string.Join(" | ", picker.Items.Select((item, index) => index == picker.SelectedIndex ? "[" + item + "]" : item));
                case DatePicker datePicker:
                    return head + ": " + datePicker.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case ListView list:
                    StringBuilder rows = new StringBuilder(head + ":");
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    for (int row = 0; row < cells.Count; row++)
                    {
                        Cell cell = cells[row];
                        IEnumerable<string> texts = cell is TextCell textCell ? new[] { textCell.Text, textCell.Detail }
                            : cell is ViewCell viewCell ? descendants(viewCell.View).OfType<Label>().Select(label => label.Text) : new string[0];
                        rows.Append(Environment.NewLine + "  " + (row + 1) + ". " + string.Join(" | ", texts.Where(text => !string.IsNullOrEmpty(text))));
                    }
                    return rows.ToString();
                default:
                    return head;
            }
        }

        static string describe(object dialog)
        {
            switch (dialog)
            {
                case AlertArguments alert:
                    return $"alert \"{alert.Title}\": {alert.Message} [" + (alert.Accept == null ? alert.Cancel : alert.Cancel + "] [" + alert.Accept) + "]";
                case ActionSheetArguments sheet:
                    return $"action sheet \"{sheet.Title}\": " + string.Join(" | ", sheet.Buttons) + (sheet.Cancel == null ? "" : " [" + sheet.Cancel + "]");
                default:
                    PromptArguments prompt = (PromptArguments)dialog;
                    return $"prompt \"{prompt.Title}\": {prompt.Message}";
            }
        }

        // Runs a command; gives null when it ran, else the one line that refuses it.
        string execute(string line)
        {
            string[] words = line.Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            string[] named = rest.Split(' ', 2);
            string name = named[0];
            string argument = named.Length > 1 ? named[1] : "";
            switch (words[0])
            {
                case "type":
                    return with<InputView>(name, input => { input.Text = argument; return null; });
                case "click":
                    return with<Button>(name, button => { ((IButtonController)button).SendClicked(); return null; });
                case "pick":
                    return with<Picker>(name, picker =>
                    {
                        if (!picker.Items.Contains(argument))
                            return $"{name} has no item \"{argument}\"";
                        picker.SelectedIndex = picker.Items.IndexOf(argument);
                        return null;
                    });
                case "date":
                    return with<DatePicker>(name, datePicker =>
                    {
                        if (!DateTime.TryParseExact(argument, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
                            return "not a date: " + argument;
                        datePicker.Date = date;
                        return null;
                    });
                case "tap":
                    return withRow(name, argument, (list, row, cell) => { list.NotifyRowTapped(row, cell); return null; });
                case "menu":
                    string[] rowAndItem = argument.Split(' ', 2);
                    string item = rowAndItem.Length > 1 ? rowAndItem[1] : "";
                    return withRow(name, rowAndItem[0], (list, row, cell) =>
                    {
                        MenuItem action = cell.ContextActions.FirstOrDefault(menuItem => menuItem.Text == item);
                        if (action == null)
                            return $"row {row + 1} of {name} has no action \"{item}\"";
                        ((IMenuItemController)action).Activate();
                        return null;
                    });
                case "refresh":
                    return with<ListView>(name, list =>
                    {
                        if (!list.IsPullToRefreshEnabled)
                            return name + " cannot be pulled to refresh";
                        list.SendRefreshing();
                        return null;
                    });
                case "tab":
                    if (!(top() is TabbedPage tabs))
                        return "no tabs on the screen";
                    Page tab = tabs.Children.FirstOrDefault(child => child.Title == rest);
                    if (tab == null)
                        return "no tab \"" + rest + "\"";
                    tabs.CurrentPage = tab;
                    return null;
                case "back":
                    // Pops the modal or navigation page directly, without calling
                    // OnBackButtonPressed, which on a phone's back button lets the page keep
                    // itself on screen.
                    if (app.MainPage.Navigation.ModalStack.Count > 0)
                        _ = app.MainPage.Navigation.PopModalAsync();
                    else if (app.MainPage is NavigationPage navigation && navigation.Navigation.NavigationStack.Count > 1)
                        _ = navigation.PopAsync();
                    else
                        return "nothing to go back to";
                    return null;
                case "ok":
                    return answer<AlertArguments>(alert => { alert.SetResult(alert.Accept != null); return null; });
                case "cancel":
                    if (dialogs.Count > 0 && dialogs[0] is ActionSheetArguments)
                        return answer<ActionSheetArguments>(sheet => { sheet.SetResult(sheet.Cancel); return null; });
                    if (dialogs.Count > 0 && dialogs[0] is PromptArguments)
                        return answer<PromptArguments>(prompt => { prompt.SetResult(null); return null; });
                    return answer<AlertArguments>(alert => { alert.SetResult(false); return null; });
                case "choose":
                    return answer<ActionSheetArguments>(sheet =>
                    {
                        if (!sheet.Buttons.Contains(rest) && rest != sheet.Cancel && rest != sheet.Destruction)
                            return "no option \"" + rest + "\"";
                        sheet.SetResult(rest);
                        return null;
                    });
                case "answer":
                    return answer<PromptArguments>(prompt => { prompt.SetResult(rest); return null; });
                case "quit":
                    quit();
                    return null;
                default:
                    return "unknown command: " + line;
            }
        }

        async void quit()
        {
            await app.SendSleepAsync();
            Ended = true;
        }

        string with<T>(string name, Func<T, string> act) where T : VisualElement
        {
            VisualElement view = named(currentPage()).FirstOrDefault(shown => shown.StyleId == name);
            if (view == null)
                return "no view named \"" + name + "\" on the screen";
            if (!(view is T typed))
                return name + " is not a " + typeof(T).Name;
            return act(typed);
        }

        string withRow(string name, string rowText, Func<ListView, int, Cell, string> act)
        {
            return with<ListView>(name, list =>
            {
                var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                if (!int.TryParse(rowText, out int row) || row < 1 || row > cells.Count)
                    return $"{name} has no row {rowText}";
                return act(list, row - 1, cells[row - 1]);
            });
        }

        string answer<T>(Func<T, string> act)
        {
            if (dialogs.Count == 0)
                return "no dialog is open";
            if (!(dialogs[0] is T dialog))
                return "the open dialog is not " + (typeof(T) == typeof(AlertArguments) ? "an alert" : typeof(T) == typeof(ActionSheetArguments) ? "an action sheet" : "a prompt");
            string refusal = act(dialog);
            if (refusal == null)
            {
                dialogs.Remove(dialog);
                ui.OpenDialogs = dialogs.Count;
            }
            return refusal;
        }

        // The page whose views commands reach: the current tab of a TabbedPage, else the top page.
        Page currentPage()
        {
            Page page = top();
            return page is TabbedPage tabs ? tabs.CurrentPage : page;
        }
    }
}
