/*
 * Starts the app on a login page inside a navigation page, and exposes language and theme settings
 * kept in the shared Application.Properties dictionary. Each getter returns a fixed default
 * ("English" or "White") until its key has been set.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        private const string CONST_LANGUAGE = "Language";
        private const string CONST_THEME = "Theme";

        public App() 
        {
            InitializeComponent();

            // Wrapping Login in a NavigationPage gives later pages a navigation stack to push
            // onto.
            MainPage = new NavigationPage(new Login());
        }

        protected override void OnStart() 
        {
            // Handle when your app starts
        }

        protected override void OnSleep() 
        {
            // Handle when your app sleeps
        }

        protected override void OnResume() 
        {
            // Handle when your app resumes
        }

        public string Language_Setting {
            get {
                // Reads Application.Current rather than this instance, so every caller sees the
                // same stored value.
                if (Application.Current.Properties.ContainsKey(CONST_LANGUAGE))
                    return Application.Current.Properties[CONST_LANGUAGE].ToString();
                return "English";
            }
            set {
                // The indexer adds the key or overwrites it, so only the latest value is kept.
                Application.Current.Properties[CONST_LANGUAGE] = value;
            }
        }

        public string Theme_Setting {
            get {
                if (Application.Current.Properties.ContainsKey(CONST_THEME))
                    return Application.Current.Properties[CONST_THEME].ToString();
                return "White";
            }
            set {
                Application.Current.Properties[CONST_THEME] = value;
            }
        }
    }
}
