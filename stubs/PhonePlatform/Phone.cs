// Stand-in for the phone platform that hosts the app (Android or iOS with Xamarin.Forms'
// renderers), which can't be built or run here. It gives Xamarin.Forms its platform services
// and does the renderers' part of showing pages: it enables each page for the platform and
// tells pages when they appear and disappear. Nothing is drawn, and animations end at once.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
	public static class Phone
	{
		public static void Init()
		{
			Device.PlatformServices = new PlatformServices();
			DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
			// The app keeps its database in the documents folder, which a phone always has.
			Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments, Environment.SpecialFolderOption.Create);
		}

		/// <summary>
		/// Starts the app and shows its main page; pages pushed or popped on a navigation page
		/// appear and disappear as they would on a phone.
		/// </summary>
		public static void Start(Application app)
		{
			var page = app.MainPage;
			page.IsPlatformEnabled = true;
			if (page is NavigationPage navigation)
			{
				navigation.CurrentPage.IsPlatformEnabled = true;
				navigation.Pushed += (sender, e) =>
				{
					var stack = navigation.Navigation.NavigationStack;
					stack[stack.Count - 2].SendDisappearing();
					e.Page.IsPlatformEnabled = true;
					e.Page.SendAppearing();
				};
				navigation.Popped += (sender, e) =>
				{
					e.Page.SendDisappearing();
					navigation.CurrentPage.SendAppearing();
				};
			}
			app.SendStart();
			page.SendAppearing();
		}

		class PlatformServices : IPlatformServices
		{
			public bool IsInvokeRequired => false;

			public OSAppTheme RequestedTheme => OSAppTheme.Light;

			public string RuntimePlatform => Device.Android;

			public void BeginInvokeOnMainThread(Action action)
			{
				action();
			}

			public Ticker CreateTicker()
			{
				return new StoppedTicker();
			}

			public Assembly[] GetAssemblies()
			{
				return AppDomain.CurrentDomain.GetAssemblies();
			}

			public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
			{
				switch (size)
				{
					case NamedSize.Micro: return 10;
					case NamedSize.Small: return 12;
					case NamedSize.Medium: return 16;
					case NamedSize.Large: return 20;
					case NamedSize.Title: return 24;
					default: return 14;
				}
			}

			public IIsolatedStorageFile GetUserStoreForApplication()
			{
				return new FolderStore(Path.Combine(Path.GetTempPath(), "PhonePlatform"));
			}

			public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
			{
				return new SizeRequest();
			}

			public string GetHash(string input) => throw new NotSupportedException();

			public string GetMD5Hash(string input) => throw new NotSupportedException();

			public Color GetNamedColor(string name) => throw new NotSupportedException();

			public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

			public void OpenUriAction(Uri uri) => throw new NotSupportedException();

			public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

			public void QuitApplication() => throw new NotSupportedException();
		}

		/// <summary>
		/// A ticker that the system has switched off, so every animation goes straight to its end.
		/// </summary>
		class StoppedTicker : Ticker
		{
			public override bool SystemEnabled => false;

			protected override void EnableTimer()
			{
			}

			protected override void DisableTimer()
			{
			}
		}

		/// <summary>
		/// The app's own storage, kept in a folder of this machine.
		/// </summary>
		class FolderStore : IIsolatedStorageFile
		{
			readonly string _root;

			public FolderStore(string root)
			{
				_root = Directory.CreateDirectory(root).FullName;
			}

			public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Path.Combine(_root, path)));

			public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(_root, path)));

			public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Path.Combine(_root, path)));

			public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Path.Combine(_root, path))));

			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

			public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
				Task.FromResult<Stream>(new FileStream(Path.Combine(_root, path), mode, access, share));
		}

		class SystemResourcesProvider : ISystemResourcesProvider
		{
			public IResourceDictionary GetSystemResources()
			{
				return new ResourceDictionary();
			}
		}
	}
}
