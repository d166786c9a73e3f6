/*
 * Runs the pick screen's animations in code-behind. Handlers are attached when the page appears
 * and detached when it disappears. When the pick frame becomes visible, or Pick Next is tapped,
 * the result and buttons are hidden while an animation view plays. The buttons come back when that
 * animation finishes. A change to the result label's text fades the value and its background in
 * and pulses the label, or hides them if the text is blank.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RandomPick.Pages;
using RandomPick.PageModels;

namespace RandomPick.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ListPage : BasePage
	{
		public ListPage()
		{
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Subscribing here and unsubscribing in OnDisappearing keeps one handler per event
			// even when the page appears repeatedly.
			PickFrame.PropertyChanged += PickFrameOnPropertyChanged;
			animationView.OnFinish += AnimationViewOnOnFinish;
			SelectedValueLbl.PropertyChanged += SelectedValueLblOnPropertyChanged;
			PickNextBtn.Clicked += PickNextBtnOnClicked;
		}

		void PickNextBtnOnClicked(object sender, EventArgs e)
		{
			StartAnimation();
		}

		async void SelectedValueLblOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(SelectedValueLbl.Text))
			{
				// The command's CanExecute is re-checked on every text change, so the button
				// tracks whether another pick is possible.
				PickNextBtn.IsEnabled = ((ListPageModel)BindingContext).PickValueCommand.CanExecute(null);
				if (!String.IsNullOrWhiteSpace(SelectedValueLbl.Text))
				{
					// Show Value
					Background.IsVisible = true;
					await Task.WhenAll
					(
						SelectedValueLbl.FadeTo(1, 450),
						Background.FadeTo(1, 450)
					);

					// The relative scale goes up by 1.2 and then down by 1.2, so the label ends at
					// its starting scale.
					await SelectedValueLbl.RelScaleTo(1.2, 300);
					await Task.Delay(320);
					await SelectedValueLbl.RelScaleTo(-1.2, 300);

				}
				else
				{
					// Hide Value
					SelectedValueLbl.Opacity = 0;
					Background.IsVisible = false;
					Background.Opacity = 0;
				}
			}
		}

		void AnimationViewOnOnFinish(object sender, EventArgs e)
		{
			animationView.IsVisible = false;
			DoneBtn.IsVisible = true;
			PickNextBtn.IsVisible = true;
		}

		void PickFrameOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only a change to visible starts the animation; hiding the frame does nothing.
			if (e.PropertyName == nameof(Frame.IsVisible) && PickFrame.IsVisible)
			{
				StartAnimation();
			}
		}

		/// <summary>
		/// The result and buttons stay hidden until the animation's OnFinish event restores the
		/// buttons.
		/// </summary>
		void StartAnimation()
		{
			SelectedValueLbl.Opacity = 0;
			Background.Opacity = 0;
			DoneBtn.IsVisible = false;
			PickNextBtn.IsVisible = false;
			animationView.IsVisible = true;
			animationView.Play();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();

			PickFrame.PropertyChanged -= PickFrameOnPropertyChanged;
			animationView.OnFinish -= AnimationViewOnOnFinish;
			SelectedValueLbl.PropertyChanged -= SelectedValueLblOnPropertyChanged;
			PickNextBtn.Clicked -= PickNextBtnOnClicked;
		}

		async void Button_OnClicked(object sender, EventArgs e)
		{
			var btn = sender as Button;
			if(btn!=null)
			{
				await btn.RotateTo(360, 450);
				// The near-instant reset to 0 lets the next tap spin the button through a full 360
				// again.
				await btn.RotateTo(0, 1);
			}
		}
	}
}
