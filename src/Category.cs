/*
 * Shows one row per distinct stored record type, with how many records have that type. On each
 * appearance it opens the SQLite database, makes sure the SafeData table exists, loads every row
 * and groups the rows by type. Picking a row switches the parent TabbedPage to its first tab and
 * asks that SafePassWordPage to filter by the chosen type. Theme and title are set in the
 * constructor and set again whenever SettingPage sends a theme or language message through
 * MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SecureData.Entity;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Category: ContentPage
    {
        private SQLiteAsyncConnection _connection;
        private ObservableCollection<string> dataCategory = new ObservableCollection<string>();
        public Category()
        {
            InitializeComponent();
            loadTheme(StateData.theme);
            loadLanguage();
            MessagingCenter.Subscribe<SettingPage, string>(this, "OnThemeChange", OnThemeChange);
            MessagingCenter.Subscribe<SettingPage, string>(this, "OnLanguageChange", OnLanguageChange);
        }
        protected override async void OnAppearing()
        {
            string databasePath = Common.dbFilePath();
            // A new connection is opened on every appearance, pointed at the same file that
            // Common.dbFilePath gives every caller.
            _connection = new SQLiteAsyncConnection(databasePath);
            // Makes sure the table exists, so the query below also works on a fresh database where
            // nothing has been saved yet.
            await _connection.CreateTableAsync<SafeData>();
            List<SafeData> listData = await _connection.Table<SafeData>().ToListAsync();
            base.OnAppearing();
            foreach (SafeData data in listData)
            {

                if (!dataCategory.Contains(data.type))
                {
                    dataCategory.Add(data.type);
                }
            }
            // Rows typed Bank, Bank and Mail give two items: {Bank, 2} and {Mail, 1}, in the order
            // each type first appears.
            var q = listData.GroupBy(data => data.type)
                       .Select(grp => new
                       {
                           name = grp.Key,
                           total = grp.Count()
                       })
                       .ToList();

            // The items are anonymous objects, so lsvCategory_ItemSelected can only read them
            // through their ToString text.
            lsvCategory.ItemsSource = q;
        }
        /**
        * load theme
        **/
        void loadTheme(string themeName)
        {
            string resourceStyle = "OriginalStyleBody";
            switch (themeName)
            {
                case "Pink":
                    resourceStyle = "PinkyStyleBody";
                    break;
                case "White":
                    resourceStyle = "OriginalStyleBody";
                    break;
                case "Old":
                    resourceStyle = "OldStyleBody";
                    break;
                default:
                    resourceStyle = "OriginalStyleBody";
                    break;
            }
            // The named resource must exist and hold a Color, or this cast throws.
            this.BackgroundColor = (Color)Application.Current.Resources[resourceStyle];
        }
        /**
        * load Language
        **/
        void loadLanguage()
        {

            // The match is exact and case-sensitive; any other value, null included, falls back to
            // the English title.
            switch (StateData.language)
            {
                case "Chinese":
                    this.Title = "类别";
                    break;
                case "English":
                    this.Title = "Category";
                    break;
                case "Myanmar":
                    this.Title = "အမျိုးအစား";
                    break;
                default:
                    this.Title = "Category";
                    break;
            }
        }
        void OnThemeChange(SettingPage sender, string messageData)
        {
            loadTheme(StateData.theme);
        }
        void OnLanguageChange(SettingPage sender, string messageData)
        {
            loadLanguage();
        }

        void lsvCategory_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection at the end of this handler raises the event again with no
            // item; this check ends that second call.
            if (lsvCategory.SelectedItem == null)
            {
                return;
            }

            // The page must be a child of a TabbedPage whose first child is a SafePassWordPage.
            TabbedPage tab = Parent as TabbedPage;
            SafePassWordPage safePassWordPage = tab.Children[0] as SafePassWordPage;
            safePassWordPage.isReload = true;
            // The selected row is an anonymous object, so its ToString gives "{ name = X, total =
            // N }"; getNameValue takes "X" from it.
            safePassWordPage.filterListData(getNameValue(e.SelectedItem.ToString()));
            tab.CurrentPage = safePassWordPage;
            lsvCategory.SelectedItem = null;
        }
        string getNameValue(string strValue)
        {
            if (String.IsNullOrEmpty(strValue))
            {
                return "";
            }
            // Relies on the anonymous type's ToString layout: the name is all that stands between
            // the first "= " and the last ", total = ", commas and equals signs included.
            int start = strValue.IndexOf("= ") + 2;
            // For "{ name = Bank, total = 2 }", the "= " is at index 7, so start is 9; ", total =
            // " is at 13, so 4 characters give "Bank".
            return strValue.Substring(start, strValue.LastIndexOf(", total = ") - start);
        }
    }
}
