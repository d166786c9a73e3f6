/*
 * Opens the number page, draws a value between 5 and 8 and checks the label, then makes both
 * limits equal and expects an error and a disabled Go button.
 */
using System.Threading.Tasks;
using RandomPick.PageModels;
using Xamarin.Forms;
using Xunit;

namespace RandomPick.Tests
{
    public class RandomNumberTests
    {
        [Fact]
        public async Task Go_EndsOnANumberWithinTheLimits_AndWrongLimitsDisableIt()
        {
            var page = Host.Start().Open("Random Number");
            page.AssertHeader();
            var pageModel = (RandomNumberPageModel)page.BindingContext;
            var finished = new TaskCompletionSource<bool>();
            // TrySetResult tolerates the event firing more than once.
            pageModel.NumberGenerationFinished += (sender, e) => finished.TrySetResult(true);
            var go = page.Named<Button>("BtnGo");

            page.Named<Entry>("BottomNumber").Type("5");
            page.Named<Entry>("TopNumber").Type("8");
            go.Tap();
            // WaitAsync throws after ten seconds, so a draw that never finishes fails the test
            // instead of hanging it.
            await finished.Task.WaitAsync(System.TimeSpan.FromSeconds(10));

            Assert.InRange(int.Parse(page.Named<Label>("ValueLabel").Text), 5, 8);

            // Equal limits count as wrong.
            page.Named<Entry>("TopNumber").Type("5");

            Assert.Equal("Highest must be greater than Lowest", page.Find<Label>(l => l.TextColor == Color.DarkRed && l.IsVisible).Text);
            Assert.False(go.IsEnabled);
        }
    }
}
