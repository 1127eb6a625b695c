/*
 * Tabbed page that Login opens after a correct passcode.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SecureData
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class  MainPage : TabbedPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
    }
}
