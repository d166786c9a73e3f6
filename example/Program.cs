// Does the host's part, as a phone would: starts the platform, creates the app, starts it and
// prints what its first screen shows.
using System;
using PhonePlatform;
using RandomPick;
using RandomPick.PageModels;
using Xamarin.Forms;

Phone.Init();
var app = new App();
Phone.Start(app);

var page = ((NavigationPage)app.MainPage).CurrentPage;
Console.WriteLine(page.Title);
foreach (var item in ((MainPageModel)page.BindingContext).MenuItems)
    Console.WriteLine($"{item.Title}: {item.Description} ({(item.IsEnabled ? "enabled" : "disabled")})");
