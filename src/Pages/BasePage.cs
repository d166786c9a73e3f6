/*
 * Page base class with a bindable ShowXmas flag, bound in the constructor to the same-named
 * property of the page's BindingContext.
 */
using Xamarin.Forms;

namespace RandomPick.Pages
{
	public class BasePage : ContentPage
	{
		public static readonly BindableProperty ShowXmasProperty =
			BindableProperty.Create(nameof(ShowXmas), typeof(bool), typeof(BasePage), false);

		public bool ShowXmas
		{
			get { return (bool)GetValue(ShowXmasProperty); }
			set
			{
				// Equal values return early, so no change notification is raised.
				if (ShowXmas == value)
					return;

				SetValue(ShowXmasProperty, value);
				OnPropertyChanged(nameof(ShowXmas));
			}
		}

		public BasePage()
		{
			this.SetBinding(ShowXmasProperty, nameof(ShowXmas));
		}
	}
}
