/*
 * Checks model and converter rules without any page: how a list hands out its next item and
 * recovers after ReorderList, and what two converters return for null or unusable input.
 */
using System.Collections.Generic;
using System.Linq;
using RandomPick.Models;
using RandomPick.Pages.Converters;
using Xamarin.Forms;
using Xunit;

namespace RandomPick.Tests
{
    public class RuleTests
    {
        [Fact]
        public void RandomList_GivesTheHighestUnpickedKey_ThenAPlaceholder_UntilReordered()
        {
            var list = new RandomList
            {
                Items = new List<RandomItem>
                {
                    new RandomItem { Description = "low", ListOrder = 5 },
                    new RandomItem { Description = "high", ListOrder = 9 }
                }
            };

            // The highest unpicked ListOrder comes first: 9 gives high, then 5 gives low.
            Assert.Equal("high", list.GetNextItem().Description);
            Assert.Equal("low", list.GetNextItem().Description);
            // With both picked, a placeholder with ListOrder 0 and no description comes back
            // instead of null.
            var placeholder = list.GetNextItem();
            Assert.Equal((0L, null), (placeholder.ListOrder, placeholder.Description));

            // ReorderList clears every pick and leaves positive keys, so drawing works again.
            list.ReorderList();
            Assert.All(list.Items, i => Assert.True(!i.Selected && i.ListOrder > 0));
            Assert.NotNull(list.GetNextItem().Description);
        }

        [Fact]
        public void ValueConverter_GivesTheDefaultForNullAndForAFailedConvertBack()
        {
            IValueConverter stringNotEmpty = new StringNotEmpty(), invertBool = new InvertBool();

            Assert.Equal(false, stringNotEmpty.Convert(null, typeof(bool), null, null));
            Assert.Equal(false, invertBool.Convert(null, typeof(bool), null, null));
            Assert.Null(stringNotEmpty.ConvertBack(true, typeof(string), null, null));
            // "yes" is not a bool, so ConvertBack falls back to false.
            Assert.Equal(false, invertBool.ConvertBack("yes", typeof(bool), null, null));
        }
    }
}
