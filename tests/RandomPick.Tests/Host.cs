using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Lottie.Forms;
using MarcTron.Plugin.Controls;
using PhonePlatform;
using RandomPick.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

// The tests share the container, Device and the database file, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RandomPick.Tests
{
    /// <summary>
    /// Starts the app as the example's host does, with a documents folder of the tests' own, and
    /// acts as a user on what it shows.
    /// </summary>
    static class Host
    {
        static Host()
        {
            Environment.SetEnvironmentVariable("HOME", Path.Combine(Path.GetTempPath(), "RandomPick.Tests." + Guid.NewGuid().ToString("N")));
            Phone.Init();
        }

        public static App Start()
        {
            var app = new App();
            Phone.Start(app);
            return app;
        }

        public static Page Shown(this App app) => ((NavigationPage)app.MainPage).CurrentPage;

        public static T Find<T>(this Element element, Func<T, bool> match = null) where T : Element =>
            ((IElementController)element).Descendants().OfType<T>().First(e => match?.Invoke(e) ?? true);

        public static T Named<T>(this Page page, string name) where T : Element => page.FindByName<T>(name);

        /// <summary>
        /// Opens a menu item by tapping it, and returns the page that it shows.
        /// </summary>
        public static Page Open(this App app, string title)
        {
            var menu = app.Shown();
            menu.Find<Frame>(f => f.GestureRecognizers.OfType<TapGestureRecognizer>().Any(t => (t.BindingContext as Models.MenuItem)?.Title == title))
                .GestureRecognizers.OfType<TapGestureRecognizer>().Single().Command.Execute(null);
            return app.Shown();
        }

        /// <summary>
        /// Every BasePage shows the header: the banner, and the snow while ShowXmas is true.
        /// </summary>
        public static void AssertHeader(this Page page)
        {
            Assert.NotNull(page.Find<MTAdView>());
            Assert.Equal(((BasePageModel)page.BindingContext).ShowXmas, page.Find<AnimationView>(a => a.Animation == "snowing.json").IsVisible);
        }

        /// <summary>
        /// Taps a list on the Random List page, and returns the page that it opens.
        /// </summary>
        public static Page OpenList(this Page listsPage, Guid id)
        {
            listsPage.Find<CollectionView>().SelectedItem = ((RandomListPageModel)listsPage.BindingContext).Lists.Single(l => l.Id == id);
            return listsPage.Navigation.NavigationStack.Last();
        }

        public static void Type(this InputView input, string text)
        {
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            input.Text = text;
            ((IElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
        }

        public static void Tap(this Button button) => button.Command.Execute(button.CommandParameter);

        /// <summary>
        /// Answers the next alert that a page shows, and returns its title.
        /// </summary>
        public static Task<string> Answer(bool accept)
        {
            var answered = new TaskCompletionSource<string>();
            var subscriber = new object();
            MessagingCenter.Subscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName, (page, alert) =>
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(subscriber, Page.AlertSignalName);
                alert.SetResult(accept);
                answered.SetResult(alert.Title);
            });
            return answered.Task.WaitAsync(TimeSpan.FromSeconds(10));
        }

        public static async Task Until(Func<bool> condition)
        {
            for (var i = 0; i < 500 && !condition(); i++)
                await Task.Delay(20);
            Assert.True(condition());
        }
    }
}
