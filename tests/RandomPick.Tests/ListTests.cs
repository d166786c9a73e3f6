/*
 * Drives the Random List pages through their controls. The first test makes a list, reopens it
 * after a fresh App start, cancels and saves edits, and deletes it after a confirmation. The
 * second test covers the rules that enable Save. Stored reads the repository directly, so the
 * checks see what was saved, not what the page model holds.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using RandomPick.PageModels;
using Xamarin.Forms;
using Xunit;

namespace RandomPick.Tests
{
    public class ListTests
    {
        /// <summary>
        /// Gives null once the list is deleted; the check after the delete relies on this.
        /// </summary>
        static RandomPick.Models.RandomList Stored(Guid id) => new ListRepository().GetAllLists().SingleOrDefault(l => l.Id == id);

        [Fact]
        public async Task Lists_AreMadeEditedKeptOverARestartAndDeleted()
        {
            var listsPage = Host.Start().Open("Random List");
            listsPage.AssertHeader();
            listsPage.Find<Button>(b => b.Text == "+").Tap();
            var page = listsPage.Navigation.NavigationStack.Last();
            page.AssertHeader();
            var list = (ListPageModel)page.BindingContext;
            Assert.True(list.Editing);

            page.Find<Entry>(e => e.Placeholder == "List Name").Type("Dinner");
            page.Find<Entry>(e => e.Placeholder == "Description").Type("What to eat tonight");
            // The entries are comma-separated, with stray spaces and a repeat. The expected stored
            // items below show them trimmed and the second "pizza" dropped.
            page.Find<Entry>(e => e.Placeholder == "Add Entries").Type("pizza, sushi ,tacos, pizza");
            page.Find<Button>(b => b.Command == list.AddToListCommand).Tap();

            var id = list.Id;
            // No Save is tapped before this check, so adding entries alone must have stored the
            // list.
            Assert.Equal(new[] { "pizza", "sushi", "tacos" }, Stored(id).Items.Select(i => i.Description));
            await page.Navigation.PopAsync();
            Assert.Contains(((RandomListPageModel)listsPage.BindingContext).Lists, l => l.Id == id);

            // A second App over the same database file stands for a restart. The list must load
            // from storage, with Editing off.
            var app = Host.Start();
            listsPage = app.Open("Random List");
            page = listsPage.OpenList(id);
            list = (ListPageModel)page.BindingContext;
            Assert.Equal(("Dinner", "What to eat tonight", false), (list.Name, list.Description, list.Editing));
            Assert.Equal(new[] { "pizza", "sushi", "tacos" }, list.ItemList.Select(i => i.Description));

            page.Find<Button>(b => b.Command == list.EditCommand).Tap();
            page.Find<Entry>(e => e.Placeholder == "List Name").Type("Lunch");
            // Cancel must bring back the stored name and discard the typed "Lunch".
            page.Find<Button>(b => b.Command == list.CancelCommand).Tap();
            Assert.Equal("Dinner", list.Name);

            page.Find<Button>(b => b.Command == list.EditCommand).Tap();
            // Removes sushi, the entry at index 1, by its id. The check after Save expects only
            // pizza and tacos.
            list.DeleteItemCommand.Execute(list.ItemList[1].Id);
            page.Find<Button>(b => b.Command == list.SaveListCommand).Tap();
            Assert.Equal(new[] { "pizza", "tacos" }, Stored(id).Items.Select(i => i.Description));

            // Subscribed before the tap; passing true confirms the deletion.
            var question = Host.Answer(true);
            page.Find<Button>(b => b.Command == list.DeleteListCommand).Tap();
            Assert.Equal("Delete the List?", await question);
            // The lists page comes back only after the asynchronous pop, so the test polls for it.
            await Host.Until(() => app.Shown() == listsPage);
            Assert.Null(Stored(id));
            Assert.DoesNotContain(((RandomListPageModel)listsPage.BindingContext).Lists, l => l.Id == id);
        }

        [Fact]
        public void Save_NeedsANameAndAnUnpickedEntry()
        {
            var listsPage = Host.Start().Open("Random List");
            listsPage.Find<Button>(b => b.Text == "+").Tap();
            var page = listsPage.Navigation.NavigationStack.Last();
            var list = (ListPageModel)page.BindingContext;
            var name = page.Find<Entry>(e => e.Placeholder == "List Name");

            name.Type("Chores");
            // A name alone is not enough; Save stays disabled until there is an entry.
            Assert.False(list.SaveListCommand.CanExecute(null));
            page.Find<Entry>(e => e.Placeholder == "Add Entries").Type("dishes");
            page.Find<Button>(b => b.Command == list.AddToListCommand).Tap();
            Assert.True(list.SaveListCommand.CanExecute(null));
            name.Type("");
            Assert.False(list.SaveListCommand.CanExecute(null));
            name.Type("Chores");
            // Selecting the only entry marks it picked. The test expects this to be stored at once
            // and to disable Save, since no unpicked entry remains.
            page.Find<CollectionView>().SelectedItem = list.ItemList[0];
            Assert.False(list.SaveListCommand.CanExecute(null));
            Assert.True(Stored(list.Id).Items[0].Selected);
        }
    }
}
