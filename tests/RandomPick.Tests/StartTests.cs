/*
 * Starts the app and checks its shell: a navigation container over the menu page with four titled
 * entries. Each of the first three opens its page with the matching page model. The last, Tip,
 * turns itself off when opened and back on afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using FreshMvvm;
using RandomPick.PageModels;
using RandomPick.Pages;
using Xamarin.Forms;
using Xunit;

namespace RandomPick.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_ShowsTheMenuAndOpensEachPageWithItsPageModel()
        {
            var app = Host.Start();

            Assert.IsType<FreshNavigationContainer>(app.MainPage);
            var menu = Assert.IsType<MainPage>(app.Shown());
            var items = Assert.IsType<MainPageModel>(menu.BindingContext).MenuItems;
            Assert.Equal(new[] { "Random List", "Random Number", "Contact Us", "Tip" }, items.Select(i => i.Title));
            Assert.True(items.Last().IsEnabled);
            menu.AssertHeader();

            var lists = app.Open("Random List");
            Assert.IsType<RandomListPage>(lists);
            Assert.NotNull(Assert.IsType<RandomListPageModel>(lists.BindingContext).Lists);
            // Returns to the menu so the next entry is opened from there.
            lists.Navigation.PopAsync();
            Assert.IsType<RandomNumberPageModel>(Assert.IsType<RandomNumberPage>(app.Open("Random Number")).BindingContext);
            // The number page was not kept, so whichever page is shown is popped.
            app.Shown().Navigation.PopAsync();
            Assert.IsType<ContactUsPageModel>(Assert.IsType<ContactUsPage>(app.Open("Contact Us")).BindingContext);
        }

        [Fact]
        public void Tip_ShowsTheAdvertThenWaitsForTheNextOne()
        {
            var app = Host.Start();
            var tip = ((MainPageModel)app.Shown().BindingContext).MenuItems.Last();
            var enabled = new List<bool>();
            ((System.ComponentModel.INotifyPropertyChanged)tip).PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(tip.IsEnabled))
                    enabled.Add(tip.IsEnabled);
            };

            Assert.True(tip.IsEnabled);
            app.Open("Tip");

            Assert.Equal(new[] { false, true }, enabled.Take(2));
            Assert.True(tip.IsEnabled);
        }
    }
}
