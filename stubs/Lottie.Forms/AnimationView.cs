// Stand-in for Lottie.Forms' AnimationView, a renderer that is not served here. Nothing draws
// the animation, so Play() finishes at once.
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace Lottie.Forms
{
	public class AnimationView : View
	{
		public static readonly BindableProperty AutoPlayProperty =
			BindableProperty.Create(nameof(AutoPlay), typeof(bool), typeof(AnimationView), false);

		public static readonly BindableProperty PlaybackFinishedCommandProperty =
			BindableProperty.Create(nameof(PlaybackFinishedCommand), typeof(ICommand), typeof(AnimationView));

		public string Animation { get; set; }

		public bool Loop { get; set; }

		/// <summary>
		/// AutoPlay starts nothing here; only Play runs the finish command.
		/// </summary>
		public bool AutoPlay
		{
			get => (bool)GetValue(AutoPlayProperty);
			set => SetValue(AutoPlayProperty, value);
		}

		public ICommand PlaybackFinishedCommand
		{
			get => (ICommand)GetValue(PlaybackFinishedCommandProperty);
			set => SetValue(PlaybackFinishedCommandProperty, value);
		}

		public event EventHandler OnFinish;

		public void Play()
		{
			OnFinish?.Invoke(this, EventArgs.Empty);
			if (PlaybackFinishedCommand?.CanExecute(null) == true)
				PlaybackFinishedCommand.Execute(null);
		}
	}
}
