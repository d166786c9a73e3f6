/*
 * Tapping a BoxView flashes it gray while it shrinks slightly and springs back, then restores its
 * background color from a dictionary keyed by the box's Id.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RandomPick.Pages
{
    public partial class MainPage : BasePage
    {

        private Dictionary<Guid, Color> originalColors = new Dictionary<Guid, Color>();

        public MainPage()
        {
            InitializeComponent();
        }

        async void TapGestureRecognizer_OnTapped(object sender, EventArgs e)
        {
            var box = sender as BoxView;

            if (box != null)
            {
                // Only the first color seen per box is stored, so a second tap during the
                // animation won't record gray as the original.
                if (!originalColors.ContainsKey(box.Id))
                {
                    originalColors.Add(box.Id, box.BackgroundColor);
                }

                box.BackgroundColor = Color.Gray;
                await box.ScaleTo(0.95, 100, Easing.CubicOut);
                await box.ScaleTo(1, 100, Easing.CubicIn);
                if (originalColors.TryGetValue(box.Id, out var originalColor))
                {
                    box.BackgroundColor = originalColor;
                }
            }
        }
    }
}
