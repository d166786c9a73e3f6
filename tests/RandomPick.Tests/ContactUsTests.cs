/*
 * End-to-end test of the Contact Us page against the mail function, which runs as a separate
 * process. The test starts the function on a free local port with its own key and outbox folder,
 * points Settings at it, and drives the app as a user would. The first send must reach the outbox
 * with the address, the query and this machine's model, and then return to the main page. After
 * the function is killed, a second send must report failure and keep the page and its query.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using RandomPick.PageModels;
using RandomPick.Pages;
using Xamarin.Essentials.Implementation;
using Xamarin.Forms;
using Xunit;

namespace RandomPick.Tests
{
    public class ContactUsTests
    {
        [Fact]
        public async Task Send_DeliversTheQueryWithTheDeviceDetails_AndAFailedSendKeepsIt()
        {
            // Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
            // the function can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var outbox = Path.Combine(Path.GetTempPath(), "RandomPick.Outbox." + Guid.NewGuid().ToString("N"));
            var printed = new ConcurrentQueue<string>();
            using var function = new Process
            {
                StartInfo = new ProcessStartInfo("dotnet", $"MailFunction.dll --urls http://localhost:{port} --FunctionKey test-key --Outbox {outbox}")
                {
                    WorkingDirectory = AppContext.BaseDirectory,
                    RedirectStandardOutput = true
                }
            };
            // Data is null at the end of the stream, so it is stored as empty and the checks below
            // never see null.
            function.OutputDataReceived += (sender, e) => printed.Enqueue(e.Data ?? string.Empty);
            function.Start();
            function.BeginOutputReadLine();
            try
            {
                // Waits for the server's startup line before the app sends any request.
                await Host.Until(() => printed.Any(l => l.Contains("Now listening on")));
                Settings.MailFunctionAddress = $"http://localhost:{port}/api";
                Settings.MailFunctionKey = "test-key";
                var app = Host.Start();

                var page = app.Open("Contact Us");
                // Opening the page wakes the function with a GET, which prints this line.
                await Host.Until(() => printed.Contains("Woken up"));
                var send = page.Find<Button>(b => b.Text == "Send");
                page.Find<Entry>().Type("someone@example.com");
                // Only the address is filled, so Send must still be disabled.
                Assert.False(send.IsEnabled);
                page.Find<Editor>().Type("The lists page does not scroll");
                // The handler is subscribed before the tap so the alert that follows is not
                // missed.
                var answer = Host.Answer(true);
                send.Tap();

                Assert.Equal("Message Sent", await answer);
                await Host.Until(() => app.Shown() is MainPage);
                // Single also checks that the successful send stored exactly one email.
                var email = File.ReadAllText(Directory.GetFiles(outbox).Single());
                Assert.Contains("someone@example.com", email);
                Assert.Contains("The lists page does not scroll", email);
                Assert.Contains(new DeviceInfoImplementation().Model, email);

                function.Kill();
                function.WaitForExit();
                page = app.Open("Contact Us");
                page.Find<Entry>().Type("someone@example.com");
                page.Find<Editor>().Type("Still there?");
                answer = Host.Answer(true);
                page.Find<Button>(b => b.Text == "Send").Tap();

                Assert.Equal("Message Not Sent", await answer);
                Assert.Same(page, app.Shown());
                Assert.Equal("Still there?", ((ContactUsPageModel)page.BindingContext).QueryMessage);
            }
            finally
            {
                // Stops the function if the test ended before killing it, so the server does not
                // outlive the test.
                if (!function.HasExited)
                    function.Kill();
            }
        }
    }
}
