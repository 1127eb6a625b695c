/*
 * Builds a settings page whose colours and label texts follow the app-wide theme and language,
 * both read through StateData from the running App. The constructor paints the page once, in
 * theme-then-language order. When the user picks a new value from an action sheet, the handlers
 * store it on the App, repaint from StateData, and broadcast a MessagingCenter message so that
 * other subscribed pages can refresh. StateData holds no copy of either setting, so every read
 * reflects the App's current value.
 */
using System;
using SecureData.Entity;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SecureData
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SettingPage : ContentPage
	{

        SQLiteAsyncConnection _connection;
		public SettingPage ()
		{
            
			// The named controls used by loadTheme and loadLanguage exist only after
			// InitializeComponent, so it must run first.
			InitializeComponent ();
            loadTheme(StateData.theme);
            loadLanguage();
            
		}

        /// <summary>
        /// Resolves four resource keys from the theme name and applies them as colours, so every
        /// key must exist in Application.Current.Resources and hold a Color, or the cast fails.
        /// </summary>
        private void loadTheme(string themeName)
        {
            // These initial keys are overwritten by every switch branch, including default.
            string pageBackground = "OriginalStyleBody";
            string buttonStyle = "OriginalStyleButton";
            string entryStyle = "OldStyleTextEntry";
            string textStyle = "OldStyleText";

            // A null or unknown name, such as "Blue", falls to default, which pairs the original
            // body and button colours with the old text and entry colours rather than matching any
            // named theme.
            switch (themeName)
            {
                case "Pink":
                    pageBackground = "PinkyStyleBody";
                    buttonStyle = "PinkyStyleButton";
                    entryStyle = "PinkyStyleTextEntry";
                    textStyle = "PinkyStyleText";
                    break;
                case "White":
                    pageBackground = "OriginalStyleBody";
                    buttonStyle = "OriginalStyleButton";
                    entryStyle = "OriginalStyleTextEntry";
                    textStyle = "OriginalStyleText";
                    break;
                case "Old":
                    pageBackground = "OldStyleBody";
                    buttonStyle = "OldStyleButton";
                    entryStyle = "OldStyleTextEntry";
                    textStyle = "OldStyleText";
                    break;
                default:
                    pageBackground = "OriginalStyleBody";
                    buttonStyle = "OriginalStyleButton";
                    entryStyle = "OldStyleTextEntry";
                    textStyle = "OldStyleText";
                    break;
            }


            
            // Labels take the text key and the read-only value fields take the entry key, while
            // only the two buttons take the button key as a background.
            this.BackgroundColor = (Color)Application.Current.Resources[pageBackground];
            lblTheme.TextColor = (Color)Application.Current.Resources[textStyle];
            lblLanguage.TextColor = (Color)Application.Current.Resources[textStyle];

            lblAppInfo.TextColor = (Color)Application.Current.Resources[textStyle];
            lblAppName.TextColor = (Color)Application.Current.Resources[textStyle];
            txtAppName.TextColor = (Color)Application.Current.Resources[entryStyle];
            lblVersion.TextColor = (Color)Application.Current.Resources[textStyle];
            txtVersion.TextColor = (Color)Application.Current.Resources[entryStyle];

            lblContactUs.TextColor = (Color)Application.Current.Resources[textStyle];
            lblEmail.TextColor = (Color)Application.Current.Resources[textStyle];
            txtEmail.TextColor = (Color)Application.Current.Resources[entryStyle];

            

            btnTheme.BackgroundColor = (Color)Application.Current.Resources[buttonStyle];
            btnLanguage.BackgroundColor = (Color)Application.Current.Resources[buttonStyle];


            

        }

        /// <summary>
        /// Sets every label, the title and both button captions for the current StateData.language.
        /// The theme button's caption is chosen here too, so it must be re-run whenever the theme
        /// changes.
        /// </summary>
        private void loadLanguage()
        {
            string language = StateData.language;

            // Unknown or null languages get the same English texts as the "English" case.
            switch(language)
            {
                case "Chinese":
                    this.Title = "设置";
                    lblTheme.Text = "设计主题";
                    lblLanguage.Text = "多语言选择";

                    lblAppInfo.Text = "系统信息";
                    lblAppName.Text = "系统名";
                    lblVersion.Text = "版本";

                    lblContactUs.Text = "联系我们";
                    lblEmail.Text = "电子邮件";
                    btnLanguage.Text = "中文";
                    // Any theme other than "Pink" or "Old", including null, is captioned as the
                    // white option, mirroring how loadTheme treats unknown names as the original
                    // body style.
                    if(StateData.theme == "Pink")
                    {
                        btnTheme.Text = "粉红色";
                    }
                    else
                    {
                        if(StateData.theme =="Old")
                        {
                            btnTheme.Text = "老式";
                        }
                        else
                        {
                            btnTheme.Text = "白色";
                        }
                    }
                    break;
                case "English":
                    this.Title = "Setting";
                    lblTheme.Text = "Theme";
                    lblLanguage.Text = "Language";


                    lblAppInfo.Text = "App Info";
                    lblAppName.Text = "App Name";
                    lblVersion.Text = "Version";

                    lblContactUs.Text = "Contact US";
                    lblEmail.Text = "Email";
                    btnLanguage.Text = "ENGLISH";
                    if (StateData.theme == "Pink")
                    {
                        btnTheme.Text = "PINK";
                    }
                    else
                    {
                        if (StateData.theme == "Old")
                        {
                            btnTheme.Text = "OLD";
                        }
                        else
                        {
                            btnTheme.Text = "White";
                        }
                    }
                    break;
                case "Myanmar":
                    this.Title = "ချိန်ညှိရန်";
                    lblTheme.Text = "ဒီဇိုင်းပုံစံ";
                    lblLanguage.Text = "ဘာသာစကား";


                    lblAppInfo.Text = "ဆော့ဝဲ အချက်အလက်များ";
                    lblAppName.Text = "ဆော့ဝဲ အမည်";
                    lblVersion.Text = "ထုတ်လုပ်သည့် အမှတ်စဉ်";

                    lblContactUs.Text = "ဆက်သွယ်ရန်";
                    lblEmail.Text = "အီးမေးလ်";
                    btnLanguage.Text = "မြန်မာ";
                    if (StateData.theme == "Pink")
                    {
                        btnTheme.Text = "ပန်းရောင် စတိုင်";
                    }
                    else
                    {
                        if (StateData.theme == "Old")
                        {
                            btnTheme.Text = "ရှေး စတိုင်";
                        }
                        else
                        {
                            btnTheme.Text = "အဖြူရောင် စတိုင်";
                        }
                    }
                    break;
                default:
                    this.Title = "Setting";
                    lblTheme.Text = "Theme";
                    lblLanguage.Text = "Language";


                    lblAppInfo.Text = "App Info";
                    lblAppName.Text = "App Name";
                    lblVersion.Text = "Version";

                    lblContactUs.Text = "Contact US";
                    lblEmail.Text = "Email";
                    btnLanguage.Text = "ENGLISH";
                    if (StateData.theme == "Pink")
                    {
                        btnTheme.Text = "PINK";
                    }
                    else
                    {
                        if (StateData.theme == "Old")
                        {
                            btnTheme.Text = "OLD";
                        }
                        else
                        {
                            btnTheme.Text = "White";
                        }
                    }
                    break;
            }
            
            

        }

        /// <summary>
        /// Offers the three language names that loadLanguage recognises, so a chosen value always
        /// hits a named case.
        /// </summary>
        async void btnLanguage_Clicked(object sender, EventArgs e)
        {
            var value = await DisplayActionSheet("Select your prefer Language", "Cancel", null, "English", "Myanmar", "Chinese");
            // A null result is ignored like a cancel, leaving the setting and the page unchanged.
            if (value != null)
            {
                if (value == "Cancel")
                {
                    return;
                }


                
                ((App)Xamarin.Forms.Application.Current).Language_Setting = value;
                // loadLanguage reads the language back through StateData, so the App setting must
                // be assigned just before this call or the page would show the old language.
                this.loadLanguage();

                // The empty payload carries nothing; subscribers only learn that a change happened
                // and must read StateData themselves.
                MessagingCenter.Send<SettingPage, string>(this, "OnLanguageChange", "");
            }


        }
        /// <summary>
        /// Offers exactly the three theme names that loadTheme matches, so a choice never falls to
        /// its default branch.
        /// </summary>
        async void btnTheme_Clicked(object sender, EventArgs e)
        {
            var value = await DisplayActionSheet("Select your prefer Theme", "Cancel", null, "Pink", "White", "Old");
            if (value != null)
            {
                if (value == "Cancel")
                {

                    return;
                }


                ((App)Xamarin.Forms.Application.Current).Theme_Setting = value;


                // Passing StateData.theme rather than value reads the setting back from the App
                // after it has been stored.
                this.loadTheme(StateData.theme);
                // Re-running the language pass updates the theme button caption, which is set only
                // in loadLanguage.
                this.loadLanguage();

                // Sent after both repaints, so this page is already up to date when other pages
                // react to the theme change.
                MessagingCenter.Send<SettingPage, string>(this, "OnThemeChange", "");


            }


        }
    }

    /// <summary>
    /// Static accessors give pages one shared view of the app-wide settings without holding a
    /// reference to the App.
    /// </summary>
    public class StateData
    {
        public static string language
        {
            get
            {
                // The cast assumes Application.Current is the App type and is non-null; the value
                // is fetched on every access, never cached.
                return ((App)Xamarin.Forms.Application.Current).Language_Setting;
            }
        }
        public static string theme
        {
            get
            {
                return ((App)Xamarin.Forms.Application.Current).Theme_Setting;
            }

        }

        /// <summary>
        /// A plain static field, so any code can replace the shared user, and its value lasts for
        /// the life of the process.
        /// </summary>
        public static User user;

    }
}
