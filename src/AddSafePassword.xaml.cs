/*
 * Lets the user create or edit one SafeData record in a SQLite table, as a page that closes itself
 * with PopModalAsync. The constructor sets colours and labels from StateData's theme and language
 * and fills the category picker with a localized "add new" entry. OnAppearing opens the
 * connection, adds each stored record's type to the picker and, in Edit mode, fills the form from
 * currentData. Callers set formMode, plus currentData for Edit or parentData for Add, before the
 * page appears. Saving checks the title and category, builds a record with an encrypted password,
 * inserts or updates it, appends new records to parentData, then closes the page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SQLite;
using SecureData.Entity;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddSafePassword : ContentPage
    {
        /// <summary>
        /// Chooses between inserting a new row and updating currentData on save; Add is the first
        /// member, so it is formMode's default value.
        /// </summary>
        public enum Mode
        {
            Add,
            Edit
        }
        /// <summary>
        /// Caller's list; only Add mode appends the inserted record to it, so the caller sees the
        /// new item without querying again.
        /// </summary>
        public ObservableCollection<SafeData> parentData;
        /// <summary>
        /// Assigned in OnAppearing and used by btnSave_Clicked, so saving depends on the page
        /// having appeared first.
        /// </summary>
        SQLiteAsyncConnection _connection;
        public Mode formMode;
        public SafeData currentData;
        /// <summary>
        /// ItemsSource of pkType: the localized "add new" entry first, then types from the
        /// database, from currentData and from the prompt.
        /// </summary>
        ObservableCollection<String> dataCategory = new ObservableCollection<String>();

        /// <summary>
        /// InitializeComponent must run first because the three calls after it read and write
        /// controls that it creates.
        /// </summary>
        public AddSafePassword()
        {
            InitializeComponent();
            loadTheme(StateData.theme);
            addCategoryData();
            loadLanguage();
        }

        protected override async void OnAppearing()
        {
            // The table is created before it is queried, so on an empty database the query returns
            // an empty list instead of failing on a missing table.
            var dbPath = Common.dbFilePath();
            _connection = new SQLiteAsyncConnection(dbPath);
            await _connection.CreateTableAsync<SafeData>();
            var categories = await _connection.Table<SafeData>().ToListAsync();

            base.OnAppearing();
            // Skips a type already listed in the picker, so records sharing a type add only one
            // entry.
            foreach(SafeData anItem in categories)
            {
                if(!pkType.Items.Contains(anItem.type))
                {
                    dataCategory.Add(anItem.type);
                }
            }
            // Runs after the categories load, so currentData's type is usually already listed;
            // setData adds it if not.
            if (formMode == Mode.Edit && currentData != null)
            {
                setData(currentData);
            }
        }

        /// <summary>
        /// Clears any earlier entries. The text added here must match one of the three strings that
        /// pkType_SelectedIndexChanged checks, or picking it would not open the prompt. An unknown
        /// language gets the Chinese entry, which is still one of those strings.
        /// </summary>
        private void addCategoryData()
        {
            this.dataCategory.Clear();
            switch (StateData.language)
            {
                case "Chinese":
                    dataCategory.Add("添加新");
                    break;
                case "English":
                    dataCategory.Add("Add New");
                    break;
                case "Myanmar":
                    dataCategory.Add("အသစ်ထည့်မယ်");
                    break;
                default:
                    dataCategory.Add("添加新");
                    break;
            }
            this.pkType.ItemsSource = this.dataCategory;
        }

        /// <summary>
        /// Maps a theme name to three resource keys: one for the background, one for label text and
        /// one for entry text. Each key must exist in the application resources as a Color, or the
        /// cast fails. "White" and an unknown theme differ only in the entry key (OldStyleTextEntry
        /// versus OriginalStyleTextEntry).
        /// </summary>
        private void loadTheme(String themeName)
        {
            String bodyStyle = "OriginalStyleBody";
            String textEntry = "OldStyleTextEntry";
            String text = "OldStyleText";
            switch (themeName)
            {
                case "Pink":
                    bodyStyle = "PinkyStyleBody";
                    textEntry = "PinkyStyleTextEntry";
                    text = "PinkyStyleText";
                    break;
                case "White":
                    bodyStyle = "OriginalStyleBody";
                    textEntry = "OldStyleTextEntry";
                    text = "OriginalStyleText";
                    break;
                case "Old":
                    bodyStyle = "OldStyleBody";
                    textEntry = "OldStyleTextEntry";
                    text = "OldStyleText";
                    break;
                default:
                    bodyStyle = "OriginalStyleBody";
                    textEntry = "OriginalStyleTextEntry";
                    text = "OriginalStyleText";
                    break;
            }
            // The save and cancel buttons use the same body colour as the page.
            this.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources[bodyStyle];
            this.btnSave.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources[bodyStyle];
            this.btnCancel.BackgroundColor = (Color)Xamarin.Forms.Application.Current.Resources[bodyStyle];
            this.lblName.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[text];
            this.txtName.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[textEntry];
            this.lblDesc.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[text];
            this.txtDesc.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[textEntry];
            this.lblUserName.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[text];
            this.txtUserName.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[textEntry];
            this.lblPassword.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[text];
            this.txtPassword.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[textEntry];
            this.lblType.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[text];
            this.pkType.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[textEntry];
            this.lblLastReset.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[text];
            this.dtpLastReset.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[textEntry];
            this.lblNote.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[text];
            this.txtNote.TextColor = (Color)Xamarin.Forms.Application.Current.Resources[textEntry];
        }
        /// <summary>
        /// An unknown language falls back to English labels here, whereas addCategoryData falls
        /// back to the Chinese entry.
        /// </summary>
        private void loadLanguage()
        {
            switch (StateData.language)
            {
                case "Chinese":
                    this.lblName.Text = "标题 : ";
                    this.lblDesc.Text = "项目 : ";
                    this.lblUserName.Text = "用户名称 : ";
                    this.lblPassword.Text = "密码 : ";
                    this.lblType.Text = "类别 : ";
                    this.lblLastReset.Text = "密码更改日期 : ";
                    this.lblNote.Text = "记录 : ";
                    break;
                case "English":
                    this.lblName.Text = "Title : ";
                    this.lblDesc.Text = "Desc : ";
                    this.lblUserName.Text = "User Name : ";
                    this.lblPassword.Text = "Password : ";
                    this.lblType.Text = "Category : ";
                    this.lblLastReset.Text = "Last Password Reset Date : ";
                    this.lblNote.Text = "NOTE : ";
                    break;
                case "Myanmar":
                    this.lblName.Text = "အမည် : ";
                    this.lblDesc.Text = "ဖော်ပြချက် : ";
                    this.lblUserName.Text = "အသုံးပြုသူ အမည် : ";
                    this.lblPassword.Text = "စကားဝှက် : ";
                    this.lblType.Text = "အမျိုးအစား : ";
                    this.lblLastReset.Text = "နောက်ဆုံး ပြင်ခဲ့သော နေ့ : ";
                    this.lblNote.Text = "မှတ်စု : ";
                    break;
                default:
                    this.lblName.Text = "Title : ";
                    this.lblDesc.Text = "Desc : ";
                    this.lblUserName.Text = "User Name : ";
                    this.lblPassword.Text = "Password : ";
                    this.lblType.Text = "Category : ";
                    this.lblLastReset.Text = "Last Password Reset Date : ";
                    this.lblNote.Text = "NOTE : ";
                    break;
            }
        }
        /// <summary>
        /// Title of the prompt that asks for a new category name; an unknown language gets English.
        /// </summary>
        private String getNewCategoryMessageTitle()
        {
            if (StateData.language == "Chinese")
            {
                return "新类别";
            }
            else if (StateData.language == "English")
            {
                return "New Category";
            }
            else if (StateData.language == "Myanmar")
            {
                return "အမျိုးအစားသစ်";
            }
            return "New Category";
        }
        /// <summary>
        /// Message line of the same prompt; an unknown language gets English.
        /// </summary>
        private String getCategoryMessag()
        {
            if (StateData.language == "Chinese")
            {
                return "类别 : ";
            }
            else if (StateData.language == "English")
            {
                return "Category : ";
            }
            else if (StateData.language == "Myanmar")
            {
                return "အမျိုးအစား : ";
            }
            return "Category : ";
        }


        /// <summary>
        /// In Edit mode the fields are written onto currentData itself, not onto a copy, so the
        /// caller's object changes before UpdateAsync runs.
        /// </summary>
        private SafeData getData()
        {
            SafeData newData;
            if (this.formMode == Mode.Edit)
            {
                newData = this.currentData;
            }
            else
            {
                newData = new SafeData();
            }
            newData.name = this.txtName.Text;
            newData.desc = this.txtDesc.Text;
            newData.userName = this.txtUserName.Text;
            // setData decrypts with the same key string, so the two calls must keep matching keys.
            // isEncrypt "Y" marks the stored password as encrypted.
            newData.password = Security.Encrypt(this.txtPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER");
            // validateData has already rejected a null SelectedItem, so there is an item to call
            // ToString on.
            newData.type = this.pkType.SelectedItem.ToString();
            // Every save keeps the date chosen in the date picker, whether it is an add or an edit.
            newData.lastUpdateDate = this.dtpLastReset.Date;
            newData.note = this.txtNote.Text;
            newData.isEncrypt = "Y";
            return newData;
        }

        private void setData(SafeData data)
        {
            this.txtName.Text = data.name;
            this.txtDesc.Text = data.desc;
            this.txtUserName.Text = data.userName;
            this.txtPassword.Text = Security.Decrypt(data.password, "ENCRYPTION_KEY_PLACEHOLDER");
            // A type missing from the list is added first, so that setting SelectedItem has a
            // matching item to select.
            if (!pkType.Items.Contains(data.type))
            {
                dataCategory.Add(data.type);
            }
            this.pkType.SelectedItem = data.type;
            this.dtpLastReset.Date = data.lastUpdateDate;
            this.txtNote.Text = data.note;
        }

        /// <summary>
        /// Alert text for a missing category; an unknown language gets English.
        /// </summary>
        private String getErrorMessage()
        {
            if (StateData.language == "Chinese")
            {
                return "类别不能为空";
            }
            else if (StateData.language == "English")
            {
                return "Category cannot be empty";
            }
            else if (StateData.language == "Myanmar")
            {
                return "အမျိုးအစား တစ်ခု(သို့)တစ်ခုကိုရွေးချယ်ပေးပါ";
            }
            return "Category cannot be empty";
        }

        /// <summary>
        /// Alert text for an empty title; an unknown language gets English.
        /// </summary>
        private String getTitleErrorMessage()
        {
            if (StateData.language == "Chinese")
            {
                return "标题不能为空";
            }
            else if (StateData.language == "English")
            {
                return "Title should not be empty";
            }
            else if (StateData.language == "Myanmar")
            {
                return "စာရင်းသွင်းရန် အမည် ထည့်သွင်းပေးပါ";
            }
            return "Title should not be empty";
        }

        /// <summary>
        /// Alert title shared by both validation failures.
        /// </summary>
        private String getErrorMessageTitle()
        {
            if (StateData.language == "Chinese")
            {
                return "添加/更新密码失败";
            }
            else if (StateData.language == "English")
            {
                return "Add/Update Password Fail";
            }
            else if (StateData.language == "Myanmar")
            {
                return "ထည့်သွင်းခြင်း(သို့)ပြင်ဆင်ခြင်း မအောင်မြင်ပါ";
            }
            return "Add/Update Password Fail";
        }

        /// <summary>
        /// Checks the title first and then the category, stopping at the first failure so that only
        /// one alert shows. The empty-string test covers the case where the new-category prompt was
        /// cancelled.
        /// </summary>
        private Boolean validateData()
        {
            if (String.IsNullOrEmpty(this.txtName.Text))
            {
                // DisplayAlert is not awaited, so false returns while the alert is still open.
                DisplayAlert(getErrorMessageTitle(), getTitleErrorMessage(), Common.getOKMessage());
                return false;
            }
            if (this.pkType.SelectedItem == null || this.pkType.SelectedItem.ToString() == String.Empty)
            {
                DisplayAlert(getErrorMessageTitle(), getErrorMessage(), Common.getOKMessage());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Closes the page without writing anything; currentData and parentData stay unchanged.
        /// </summary>
        private void btnCancel_Clicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }

        /// <summary>
        /// Also fires on changes made in code, including those made by this handler and by setData.
        /// Example: picking "Add New" and typing "Bank" adds and selects "Bank". That re-enters
        /// this handler, but "Bank" is not one of the entries checked below, so nothing more
        /// happens.
        /// </summary>
        private async void pkType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.pkType.SelectedItem == null)
            {
                return;
            }
            // All three language versions are compared, so the "add new" entry is detected
            // whatever the current language is.
            if (this.pkType.SelectedItem.ToString() == "添加新" || 
                this.pkType.SelectedItem.ToString() == "Add New" || 
                this.pkType.SelectedItem.ToString() == "အသစ်ထည့်မယ်")
            {
                var category = await DisplayPromptAsync(getNewCategoryMessageTitle(), getCategoryMessag());
                // A cancelled prompt (null) or a name of only spaces clears the selection, and
                // validateData then rejects saving. An accepted name is stored untrimmed, so "
                // Bank " keeps its spaces.
                if (category != null && category != String.Empty && category.Trim() != String.Empty)
                {
                    this.dataCategory.Add(category);
                    this.pkType.SelectedItem = category;
                }
                else
                {
                    this.pkType.SelectedItem = String.Empty;
                }
            }
        }

        /// <summary>
        /// The record is built only after validation passes, so a failed check leaves currentData
        /// untouched.
        /// </summary>
        private async void btnSave_Clicked(object sender, EventArgs e)
        {
            if (!validateData())
            {
                return;
            }
            var data = getData();
            if (formMode == Mode.Add)
            {
                // The insert is awaited before parentData.Add, so the caller's list gets the
                // record only after the insert call has finished.
                await _connection.InsertAsync(data);
                parentData.Add(data);
            }
            else
            {
                await _connection.UpdateAsync(data);
            }
            // Closes the page only after the insert or update has been awaited.
            Navigation.PopModalAsync();
        }
    }
}
