/*
 * Drives the list page over a repository seeded with three entries that share one ListOrder. Pick
 * and PickNextBtn draw each entry once, store it as Selected, and keep the screen on until
 * DoneBtn. Tapping an entry unpicks it. A declined reset keeps the picks, and an accepted one
 * clears them and reassigns ListOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FreshMvvm;
using MvvmHelpers.Interfaces;
using RandomPick.Models;
using RandomPick.PageModels;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;
using Xunit;

namespace RandomPick.Tests
{
    public class PickTests
    {
        [Fact]
        public async Task Pick_GivesEachEntryOnce_ThenItemTapsAndResetUnpick()
        {
            var app = Host.Start();
            var id = Guid.NewGuid();
            var repository = new ListRepository();
            repository.SaveList(new RandomList
            {
                Id = id, Name = "Films",
                Items = new[] { "Alien", "Heat", "Up" }.Select(d => new RandomItem { Id = Guid.NewGuid(), Description = d, ListOrder = 1 }).ToList()
            });
            // Reads the list back from the repository on every call, so assertions see what was
            // saved, not objects held in memory.
            RandomList Stored() => repository.GetAllLists().Single(l => l.Id == id);
            var listsPage = app.Open("Random List");
            var page = listsPage.OpenList(id);
            var list = (ListPageModel)page.BindingContext;
            var display = FreshIOC.Container.Resolve<IDeviceDisplay>();
            var pick = page.Find<Button>(b => b.Text == "Pick");
            var pickNext = page.Named<Button>("PickNextBtn");

            pick.Tap();
            Assert.True(display.KeepScreenOn);
            var picked = new List<string> { list.SelectedValue };
            // With two entries still unpicked both buttons stay enabled; once all three are drawn
            // both turn off.
            Assert.Equal(new[] { true, true }, new[] { pickNext.IsEnabled, pick.IsEnabled });
            pickNext.SendClicked();
            picked.Add(list.SelectedValue);
            pickNext.SendClicked();
            picked.Add(list.SelectedValue);

            // Sorted first because the draw order is not fixed; equality then proves each entry
            // came up exactly once.
            Assert.Equal(new[] { "Alien", "Heat", "Up" }, picked.OrderBy(p => p));
            Assert.All(Stored().Items, i => Assert.True(i.Selected));
            Assert.False(pick.IsEnabled);
            Assert.False(pickNext.IsEnabled);
            page.Named<Button>("DoneBtn").Tap();
            Assert.False(display.KeepScreenOn);

            // Selecting an entry in the collection view is the tap that unpicks it, making Pick
            // available again.
            page.Find<CollectionView>().SelectedItem = list.ItemList[0];
            Assert.False(Stored().Items[0].Selected);
            Assert.True(pick.IsEnabled);

            var reset = page.Find<Button>(b => b.Command == list.ResetCommand);
            var answer = Host.Answer(false);
            reset.Tap();
            Assert.Equal("Reset the List?", await answer);
            // Entry 0 was unpicked above, so index 1 shows that the declined reset kept the picks.
            Assert.True(Stored().Items[1].Selected);

            // Captured before the accepted reset so the last check can show the order values
            // changed.
            var orders = Stored().Items.Select(i => i.ListOrder).ToList();
            answer = Host.Answer(true);
            // Awaited as the button's command, so the file is read only once the reset has saved.
            await ((IAsyncCommand)reset.Command).ExecuteAsync();
            await answer;
            Assert.All(Stored().Items, i => Assert.False(i.Selected));
            Assert.NotEqual(orders, Stored().Items.Select(i => i.ListOrder));
        }
    }
}
