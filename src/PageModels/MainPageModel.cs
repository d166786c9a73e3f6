/*
 * Builds the main menu. Three entries open other pages, and a fourth "Tip" entry plays a rewarded
 * video advert through the injected IMTAdmob handler. Init requests an advert and subscribes to
 * the handler's events. Those events update IsLoaded, which enables or disables the Tip entry and
 * its command. After an advert is closed or completed, another one is requested, so the Tip entry
 * turns back on once the handler reports a video loaded again.
 */
using System.Collections.Generic;
using System.Linq;
using FreshMvvm;
using MarcTron.Plugin;
using RandomPick.Models;
using Xamarin.Forms;
using MenuItem = RandomPick.Models.MenuItem;

namespace RandomPick.PageModels
{
    public class MainPageModel : BasePageModel
    {
        /// <summary>
        /// Kept in a field so OnIsLoadedChanged can refresh its CanExecute, which follows IsLoaded.
        /// </summary>
        Command _tappedCommand;

        private List<MenuItem> _menuItems;
        public List<MenuItem> MenuItems
        {
            get => _menuItems;
            set
            {
                if (Equals(_menuItems, value)) return;
                _menuItems = value;
                RaisePropertyChanged();
            }
        }
        private static bool _advertLoaded = false;
        private MenuItem _tipItem;

        private IMTAdmob _advertHandler;
        public IMTAdmob AdvertHandler
        {
            get => _advertHandler;
            set
            {
                if (Equals(_advertHandler, value)) return;
                _advertHandler = value;
                RaisePropertyChanged();
            }
        }

        public MainPageModel(IMTAdmob adMob)
        {
            AdvertHandler = adMob;
            _tappedCommand = new Command(() =>
            {
                // The handler is asked again at tap time, so a tap does nothing unless a video is
                // ready.
                if (AdvertHandler.IsRewardedVideoLoaded())
                    AdvertHandler.ShowRewardedVideo();
            }, () => IsLoaded);
            _tipItem = new MenuItem
                       {
                           Title = "Tip",
                           Description = "Enjoying the App?  Watch an advert to tip the dev team",
                           Icon = "advert",
                           TappedCommand =
                               _tappedCommand
                       };
            MenuItems = new List<MenuItem>
                       {
                           new MenuItem
                           {
                               Title = "Random List", Description = "Randomly pick from a list", Icon = "menu",
                               TappedCommand = new FreshAwaitCommand(async (obj) =>
                               {
                                   await CoreMethods.PushPageModel<RandomListPageModel>();
                                   // Completing the result tells the await command that this tap
                                   // has been handled.
                                   obj.SetResult(true);
                               })
                           },
                           new MenuItem
                           {
                               Title = "Random Number", Description = "Gets a random number", Icon = "dice",
                               TappedCommand = new FreshAwaitCommand(async (obj) =>
                               {
                                   await CoreMethods.PushPageModel<RandomNumberPageModel>();
                                   obj.SetResult(true);
                               })
                           },
                           new MenuItem
                           {
                               Title = "Contact Us", Description = "Got a problem or suggestion?  Drop us a message", Icon = "chat",
                               TappedCommand = new FreshAwaitCommand(async (obj) =>
                               {
                                   await CoreMethods.PushPageModel<ContactUsPageModel>();
                                   obj.SetResult(true);
                               })
                           },
                            _tipItem
                       };
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            AdvertHandler.LoadRewardedVideo("ca-app-pub-0000000000000000/0000000000");
            AdvertHandler.OnRewardedVideoAdLoaded += AdvertHandlerOnOnRewardedVideoAdLoaded;
            // Both the failed and the loaded events go to the same handler, which reads the real
            // loaded state instead of assuming success.
            AdvertHandler.OnRewardedVideoAdFailedToLoad += AdvertHandlerOnOnRewardedVideoAdLoaded;
            AdvertHandler.OnRewardedVideoAdClosed += AdvertHandlerOnOnRewardedVideoAdClosed;
            // Both closing and completing reset the state and request the next video.
            AdvertHandler.OnRewardedVideoAdCompleted += AdvertHandlerOnOnRewardedVideoAdClosed;

            // Read after subscribing, so a video already loaded before Init is also shown as
            // available.
            IsLoaded = AdvertHandler.IsRewardedVideoLoaded();
        }

        private bool _isLoaded;
        public bool IsLoaded
        {
            get => _isLoaded;
            set
            {
                if (_isLoaded == value) return;
                _isLoaded = value;
                OnIsLoadedChanged();
                RaisePropertyChanged();
            }
        }

        private void OnIsLoadedChanged()
        {
            // Updates the last menu entry when its title is "Tip", then sets _tipItem directly and
            // refreshes the tap command's availability.
            if (MenuItems.LastOrDefault() is MenuItem item && item.Title == "Tip")
                item.IsEnabled = IsLoaded;
            _tipItem.IsEnabled = IsLoaded;
            _tappedCommand?.ChangeCanExecute();
        }

        private void AdvertHandlerOnOnRewardedVideoAdClosed(object sender, System.EventArgs e)
        {
            // A video plays once, so the Tip entry is disabled until the new request loads.
            IsLoaded = false;
            AdvertHandler.LoadRewardedVideo("ca-app-pub-0000000000000000/0000000000");
        }

        private void AdvertHandlerOnOnRewardedVideoAdLoaded(object sender, System.EventArgs e)
        {
            IsLoaded = AdvertHandler.IsRewardedVideoLoaded();
        }
    }
}
