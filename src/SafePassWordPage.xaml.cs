/*
 * Shows stored password entries from a local SQLite table in a list and keeps the list in step
 * with add, edit, delete and pull-to-refresh. OnAppearing opens the connection, loads every
 * SafeData row into an observable collection bound to the list, and then encrypts the stored
 * passwords if the first row is not flagged. The other handlers reuse that connection and
 * collection, so they rely on OnAppearing having run first. Theme and language follow messages
 * from SettingPage, and the handlers re-read StateData rather than the message payload.
 */
using SecureData.Entity;
using SQLite;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafePassWordPage : ContentPage
    {
        SQLiteAsyncConnection _connection;
        /// <summary>
        /// When true, OnAppearing returns before touching the database, keeping the current list
        /// and connection.
        /// </summary>
        public bool isReload = false;

        ObservableCollection<SafeData> data = new ObservableCollection<SafeData>();

        public SafePassWordPage()
        {
            InitializeComponent();
            loadTheme(StateData.theme);
            loadLanguage();
            lsvSafeItem.ItemsSource = data;

            MessagingCenter.Subscribe<SettingPage, string>(this, "OnThemeChange", OnThemeChange);
            MessagingCenter.Subscribe<SettingPage, string>(this, "OnLanguageChange", OnLanguageChange);
        }

        protected override async void OnAppearing()
        {
            if (isReload)
            {
                base.OnAppearing();
                return;
            }

            string dbPath = Common.dbFilePath();

            _connection = new SQLiteAsyncConnection(dbPath);
            // Creates the table if it is absent, so the first query on a new database returns an
            // empty list.
            await _connection.CreateTableAsync<SafeData>();
            var tmpData = await _connection.Table<SafeData>().ToListAsync();
            base.OnAppearing();

            // Replaces the collection rather than refilling it, so the list is rebound to the new
            // instance on the next line.
            data = new ObservableCollection<SafeData>(tmpData);
            lsvSafeItem.ItemsSource = data;
            await encriptionCheck(tmpData);
        }

        /// <summary>
        /// An unknown or missing theme name falls back to the original style, the same one "White"
        /// selects.
        /// </summary>
        private void loadTheme(string themeName)
        {
            string background = "OriginalStyleBody";
            switch (themeName)
            {
                case "Pink":
                    background = "PinkyStyleBody";
                    break;
                case "White":
                    background = "OriginalStyleBody";
                    break;
                case "Old":
                    background = "OldStyleBody";
                    break;
                default:
                    background = "OriginalStyleBody";
                    break;
            }
            this.BackgroundColor = (Color)Application.Current.Resources[background];
            btnAdd.BackgroundColor = (Color)Application.Current.Resources[background];
        }

        /// <summary>
        /// Only the first row's flag is checked, and "Y" there means every row is treated as
        /// already encrypted. Otherwise each password is encrypted and flagged: for example, three
        /// rows with a blank flag on row one are all encrypted, then written back in one update.
        /// </summary>
        private async Task encriptionCheck(List<SafeData> tmpData)
        {
            if (tmpData == null || tmpData.Count <= 0)
            {
                return;
            }
            if (tmpData[0].isEncrypt == "Y")
            {
                return;
            }
            for (int x = 0; x < tmpData.Count; x++)
            {
                SafeData item = tmpData[x];
                item.password = Security.Encrypt(item.password, "ENCRYPTION_KEY_PLACEHOLDER");
                item.isEncrypt = "Y";
            }
            await _connection.UpdateAllAsync(tmpData);
        }

        private void OnThemeChange(SettingPage sender, string messageData)
        {
            this.loadTheme(StateData.theme);
        }

        private void OnLanguageChange(SettingPage sender, string messageData)
        {
            loadLanguage();
        }

        private void loadLanguage()
        {
            switch (StateData.language)
            {
                case "Chinese":
                    this.Title = "保存密码";
                    break;
                case "English":
                    this.Title = "Safe Password";
                    break;
                case "Myanmar":
                    this.Title = "သိမ်းစည်းမှုများ";
                    break;
                default:
                    this.Title = "Safe Password";
                    break;
            }
        }

        /// <summary>
        /// An empty filter leaves the current source as it is, so it does not restore the full
        /// list. The filtered source is a plain query, not the observable collection, so later
        /// additions or removals show only after rebinding.
        /// </summary>
        public void filterListData(string filterText)
        {
            if (string.IsNullOrEmpty(filterText))
            {
                return;
            }
            lsvSafeItem.ItemsSource = data.Where(c => c.type.Equals(filterText));
        }

        private async void btnAdd_Clicked(object sender, EventArgs e)
        {
            AddSafePassword page = new AddSafePassword();
            // Handing over the bound collection lets the add page insert the new entry so that the
            // list shows it without a reload.
            page.parentData = this.data;
            await Navigation.PushModalAsync(page);
        }

        private async void lsvSafeItem_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            AddSafePassword page = new AddSafePassword();
            page.currentData = (SafeData)e.SelectedItem;
            page.formMode = AddSafePassword.Mode.Edit;
            await Navigation.PushModalAsync(page);
        }

        private async void MenuItem_Clicked(object sender, EventArgs e)
        {
            MenuItem mi = (sender as MenuItem);
            SafeData itemData = (mi.CommandParameter as SafeData);
            // Deletes the row first, then removes the same object from the collection.
            await _connection.DeleteAsync(itemData);
            data.Remove(itemData);
        }

        private async void lsvSafeItem_Refreshing(object sender, EventArgs e)
        {
            var tmpData = await _connection.Table<SafeData>().ToListAsync();
            data = new ObservableCollection<SafeData>(tmpData);
            lsvSafeItem.ItemsSource = data;
            // Stops the pull-to-refresh spinner once the reloaded data is bound.
            lsvSafeItem.IsRefreshing = false;
        }
    }
}
