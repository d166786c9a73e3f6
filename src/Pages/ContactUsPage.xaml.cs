/*
 * Defines a Xamarin.Forms page whose constructor just loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RandomPick.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ContactUsPage : ContentPage
	{
		public ContactUsPage()
		{
			InitializeComponent();
		}
	}
}
