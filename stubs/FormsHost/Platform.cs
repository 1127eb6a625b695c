// Stand-in for the phone's Xamarin.Forms platform (see README.md): the device services that a
// platform project hands to Xamarin.Forms. No drawing, network or animation.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FormsHost
{
    class PlatformServices : IPlatformServices
    {
        readonly UiThread ui;

        public PlatformServices(UiThread ui)
        {
            this.ui = ui;
        }

        public bool IsInvokeRequired => !ui.IsCurrent;

        /// <summary>
        /// Always light, whereas a platform reports the device's theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => "FormsHost";

        public void BeginInvokeOnMainThread(Action action) => ui.Post(_ => action(), null);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => ui.Post(__ =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(input)));

        /// <summary>
        /// Gives the SHA-256 hex of GetHash, whereas platform implementations compute an MD5 hash.
        /// </summary>
        public string GetMD5Hash(string input) => GetHash(input);

        public Color GetNamedColor(string name) => Color.Default;

        /// <summary>
        /// Every view measures zero by zero here, whereas a platform measures its native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

        public Ticker CreateTicker() => throw new NotSupportedException("FormsHost has no animation");

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException("FormsHost has no network");

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("FormsHost has no isolated storage");

        public void OpenUriAction(Uri uri) => throw new NotSupportedException("FormsHost opens no URI");

        public void QuitApplication() => throw new NotSupportedException("FormsHost ends on quit");
    }

    class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Empty here, so the Device.Styles keys that platforms supply are not found.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// Keeps Application.Properties in a file beside the database; the values are kept as text.
    /// </summary>
    class PropertiesFile : IDeserializer
    {
        public static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Properties.json");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            IDictionary<string, object> properties = new Dictionary<string, object>();
            if (File.Exists(FilePath))
            {
                foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)))
                    properties[pair.Key] = pair.Value;
            }
            return Task.FromResult(properties);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(properties.ToDictionary(pair => pair.Key, pair => pair.Value?.ToString())));
            return Task.CompletedTask;
        }
    }
}
