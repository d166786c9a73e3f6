/*
 * Draws a round cadet-blue frame that holds a bold white label. Whenever the bindable Name
 * changes, the label is rewritten with the first letters of up to two space-separated words.
 */
using System.Linq;
using Xamarin.Forms;

namespace RandomPick.Pages.Controls
{
	/// <summary>
	/// A round badge with the initials of its Name, e.g. "Friday night films" shows "FN".
	/// </summary>
	public class InitialsView : ContentView
	{
		public static readonly BindableProperty NameProperty =
			BindableProperty.Create(nameof(Name), typeof(string), typeof(InitialsView), null,
				propertyChanged: (bindable, oldValue, newValue) => ((InitialsView)bindable)._initials.Text = GetInitials((string)newValue));

		readonly Label _initials = new Label
		{
			TextColor = Color.White,
			FontAttributes = FontAttributes.Bold,
			HorizontalTextAlignment = TextAlignment.Center,
			VerticalTextAlignment = TextAlignment.Center
		};

		public InitialsView()
		{
			Content = new Frame { Padding = 0, CornerRadius = 30, HasShadow = false, BackgroundColor = Color.CadetBlue, Content = _initials };
		}

		public string Name
		{
			get { return (string)GetValue(NameProperty); }
			set { SetValue(NameProperty, value); }
		}

		static string GetInitials(string name)
		{
			var words = (name ?? string.Empty).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
			// Splitting on spaces with empty entries removed means "  ann  bo cy" gives "AB". A
			// null or all-space name gives an empty label.
			return string.Concat(words.Take(2).Select(word => char.ToUpper(word[0])));
		}
	}
}
