using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using System;
using Windows.ApplicationModel;
using Windows.Media.Core;
using Windows.Media.Playback;

namespace Presentation.Views
{
    /// <summary>Represents a splash screen.</summary>
    public sealed partial class SplashScreen : ConfigurableWindow
    {
        /// <summary>The URL for a static image (Windows 10).</summary>
        private const string StaticImageUrl = "ms-appx:///Assets/SplashScreen/splash.jpg";

        /// <summary>The URL for a static image (Windows 11).</summary>
        private const string AnimatedImageUrl = "ms-appx:///Assets/SplashScreen/splash_animated_600x400.mp4";

        /// <summary>The amount of time, in milliseconds, when it starts repeating the animation cycle, after it's first played.</summary>
        private const int AnimationLoopStartTimeMs = 3400;

        /// <summary>The minimum build version required for Windows 11.</summary>
        private const int _windows11MinimumBuildNumber = 22000;

        /// <summary>Represents a media player.</summary>
        private MediaPlayer _mediaPlayer;

        /// <summary>Initializes a new instance of this class.</summary>
        public SplashScreen()
        {
            AppWindow.SetIcon("Assets/Icons/MainLogo.ico");
            Title = Package.Current.DisplayName;
            InitializeComponent();
            ExtendsContentIntoTitleBar = true;
            // The fixed 600x400 size matches the size in the animation file name.
            Resize(600, 400);
            MoveToCenter();
            LockUserResizing();
            // If setting up the video throws for any reason, the still image is shown instead.
            try
            {
                // Builds from 22000 up get the video, and older builds get the still image.
                if (Environment.OSVersion.Version.Build >= _windows11MinimumBuildNumber)
                {
                    ShowAnimatedSplashScreen();
                }
                else
                {
                    ShowStaticSplashScreen();
                }
            }
            catch
            {
                ShowStaticSplashScreen();
            }
        }

        /// <summary>Displays the static splash screen image.</summary>
        private void ShowStaticSplashScreen()
        {
            SplashMedia.Visibility = Visibility.Collapsed;
            SplashGrid.Background = new ImageBrush() { ImageSource = new BitmapImage(new Uri(StaticImageUrl)) };
        }

        /// <summary>Shows the animated splash screen.</summary>
        private void ShowAnimatedSplashScreen()
        {
            SplashMedia.Source = MediaSource.CreateFromUri(new Uri(AnimatedImageUrl));
            _mediaPlayer = SplashMedia.MediaPlayer;
            // Stops system media commands from pausing or skipping the splash video.
            _mediaPlayer.CommandManager.IsEnabled = false; // Disables controls.
            _mediaPlayer.MediaEnded += MediaPlayer_MediaEnded;
            _mediaPlayer.Play();
        }

        /// <summary>Used to play the animated splash screen.</summary>
        /// <param name="sender">See EventHandler.</param>
        /// <param name="args">See EventHandler.</param>
        private void MediaPlayer_MediaEnded(MediaPlayer sender, object args)
        {
            // After each end, playback resumes at 3.4 s. The opening 3400 ms plays only once, and
            // the rest repeats until the window closes.
            _mediaPlayer.PlaybackSession.Position = TimeSpan.FromMilliseconds(AnimationLoopStartTimeMs);
            _mediaPlayer.Play();
        }

        /// <summary>Clean up. Called when the window closes.</summary>
        /// <param name="sender">See TypedEventHandler.</param>
        /// <param name="args">See TypedEventHandler.</param>
        private void SplashScreen_Closed(object sender, WindowEventArgs args)
        {
            // _mediaPlayer stays null when the still image was shown or video setup failed before
            // it was assigned.
            if (_mediaPlayer is not null)
            {
                // Unsubscribing before Pause stops a late MediaEnded from restarting playback
                // after close.
                _mediaPlayer.MediaEnded -= MediaPlayer_MediaEnded;
                _mediaPlayer.Pause();
            }
        }
    }
}
