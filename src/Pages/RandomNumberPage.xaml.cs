/*
 * Code-behind that animates a page's controls in response to its bound page model and to entry
 * focus. OnAppearing takes the page model from BindingContext and subscribes to it and to the
 * value frame, and OnDisappearing removes the same handlers, so repeated appearances don't stack
 * subscriptions. Focusing an entry slides the Go button up 75 units and hides the value frame, and
 * unfocusing reverses this after a short delay unless another entry has taken focus by then.
 */
using System;
using System.Threading.Tasks;
using RandomPick.PageModels;
using Xamarin.Forms;

namespace RandomPick.Pages
{
    public partial class RandomNumberPage
    {
        private RandomNumberPageModel pageModel;
        /// <summary>
        /// True while the button is shifted up, so moving focus straight from one entry to another
        /// doesn't shift it a second time.
        /// </summary>
        private bool movedUp;
        /// <summary>
        /// Read by the delayed unfocus work to tell whether another entry gained focus during the
        /// delay.
        /// </summary>
        private bool hasFocus;
        private Entry focusedEntry;

        public RandomNumberPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            pageModel = BindingContext as RandomNumberPageModel;

            ValueFrame.PropertyChanged += ValueFrame_PropertyChanged;

            if (pageModel != null)
            {
                pageModel.NumberGenerationFinished += PageModel_NumberGenerationFinished;
                pageModel.PropertyChanged += PageModelOnPropertyChanged;
            }
        }

        private void PageModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(RandomNumberPageModel.BottomNumber) ||
                e.PropertyName == nameof(RandomNumberPageModel.TopNumber))
            {
                // The command's CanExecute serves as the check on both bounds: when it passes,
                // both entries return to Valid, otherwise only the entry being edited is marked
                // Invalid.
                if (pageModel.NextNumberCommand.CanExecute(null))
                {
                    VisualStateManager.GoToState(TopNumber, "Valid");
                    VisualStateManager.GoToState(BottomNumber, "Valid");
                }
                else
                {
                    VisualStateManager.GoToState(focusedEntry, "Invalid");
                }
            }
        }

        private async void PageModel_NumberGenerationFinished(object sender, EventArgs e)
        {
            // The relative scales cancel out, so a label at scale 1 grows to 2.5 and then returns
            // to 1.
            await ValueLabel.RelScaleTo(1.5, 250);
            await Task.Delay(75);
            await ValueLabel.RelScaleTo(-1.5, 250);
        }

        private void ValueFrame_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Frame.IsVisible))
            {
                // 0.75 is the frame's opacity whenever it is shown.
                var opacity = ValueFrame.IsVisible ? .75 : 0;

                ValueFrame.FadeTo(opacity, 375);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            ValueFrame.PropertyChanged -= ValueFrame_PropertyChanged;

            if (pageModel != null)
            {
                pageModel.NumberGenerationFinished -= PageModel_NumberGenerationFinished;
                pageModel.PropertyChanged -= PageModelOnPropertyChanged;
            }
        }

        private void TextBoxFocused(object sender, FocusEventArgs e)
        {
            focusedEntry = sender as Entry;
            hasFocus = true;

            if (movedUp)
            {
                return;
            }

            BtnGo.TranslateTo(0, BtnGo.TranslationY - 75, 350, Easing.Linear);
            ValueFrame.FadeTo(0, 340);
            movedUp = true;
        }

        private void TextBoxUnfocused(object sender, FocusEventArgs e)
        {
            focusedEntry = null;
            hasFocus = false;

            Task.Run(async () =>
            {
                // The delay lets a Focused handler on the next entry set hasFocus first, so the
                // button isn't moved down and straight back up.
                await Task.Delay(25);

                // hasFocus and movedUp are checked and reset on the main thread, where the Focused
                // handler sets them; the frame fades back to the 0.75 it has when the value first
                // appears.
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    if (!hasFocus)
                    {
                        BtnGo.TranslateTo(0, BtnGo.TranslationY + 75, 350, Easing.Linear);
                        ValueFrame.FadeTo(.75, 340);
                        movedUp = false;
                    }
                });
            });
        }
    }
}
