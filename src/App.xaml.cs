using FreshMvvm;
using RandomPick.PageModels;
using MarcTron.Plugin;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials.Interfaces;
using Xamarin.Essentials.Implementation;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace RandomPick
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            // Registrations must come before resolving MainPageModel, which may take these
            // services as constructor dependencies.
            FreshIOC.Container.Register<IListRepository, ListRepository>();
            FreshIOC.Container.Register<IMTAdmob>(CrossMTAdmob.Current);
            FreshIOC.Container.Register<IDeviceInfo>(new DeviceInfoImplementation());
            FreshIOC.Container.Register<IDeviceDisplay>(new DeviceDisplayImplementation());
            
            // Resolving the page model also creates its page and binds the two together.
            var mainPage = FreshPageModelResolver.ResolvePageModel<MainPageModel>();
            MainPage = new FreshNavigationContainer(mainPage);

            // The app secrets here are placeholders; analytics and crash reporting only work once
            // real values are supplied.
            AppCenter.Start("ios={your-ios-app-secret};" +
                  "android={your-android-app-secret};",
                  typeof(Analytics), typeof(Crashes));
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
