/*
 * Code-behind for a compiled XAML page derived from BasePage.
 */
using RandomPick.PageModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RandomPick.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RandomListPage : BasePage
    {
        public RandomListPage()
        {
            // Builds the controls declared in the XAML; without this call the page shows none of
            // them.
            InitializeComponent();
        }
    }
}
