/*
 * Page model of the Contact Us page. The bound EmailAddress and QueryMessage enable the Send
 * command once both hold non-blank text. Sending adds the device's platform, model and version
 * below the query and hands it to the mail sender with Settings.MailFunctionKey. On success the
 * page thanks the user and pops itself; on failure it shows an apology and stays. Each time the
 * page appears it wakes the mail function and ignores any error from that call.
 */
using System;
using System.Windows.Input;
using Xamarin.Essentials.Interfaces;
using Xamarin.Forms;

namespace RandomPick.PageModels
{
    /// <summary>
    /// Page model that sends the user's query, with the device's details, to the mail function.
    /// </summary>
    public class ContactUsPageModel : BasePageModel
    {
        private readonly IMailSender _mailSender;
        private readonly IDeviceInfo _deviceInfo;

        public ContactUsPageModel(IMailSender mailSender, IDeviceInfo deviceInfo)
        {
            _mailSender = mailSender;
            _deviceInfo = deviceInfo;
            // The second lambda is the command's can-execute test. Both property setters call
            // ChangeCanExecute so a bound button checks it again after each edit.
            SendMessage = new Command(async () =>
            {
                // With QueryMessage "Hi" on a device reporting Android, Pixel and 11, the message
                // is "Hi", a blank line, then "Android, Pixel, 11".
                var email = new OutgoingEmail
                {
                    EmailAddress = EmailAddress,
                    Message = $"{QueryMessage}\n\n{_deviceInfo.Platform}, {_deviceInfo.Model}, {_deviceInfo.VersionString}"
                };
                try
                {
                    await _mailSender.SendEmail(email, Settings.MailFunctionKey);
                }
                catch (Exception)
                {
                    // What the user typed stays, so they can try again.
                    await CoreMethods.DisplayAlert("Message Not Sent", "Sorry, your message could not be sent. Please try again later.", "OK");
                    return;
                }
                await CoreMethods.DisplayAlert("Message Sent", "Thanks for your message, we'll get back to you soon.", "OK");
                // Pops the non-modal navigation stack with animation, back to the page that pushed
                // this one.
                await CoreMethods.PopPageModel(false, true);
            }, () => !string.IsNullOrWhiteSpace(EmailAddress) && !string.IsNullOrWhiteSpace(QueryMessage));
        }

        private string _emailAddress;
        public string EmailAddress
        {
            get => _emailAddress;
            set
            {
                // Setting the same text again returns early, so no change notice or can-execute
                // check is raised. With the ordinal comparison, null and empty count as different
                // values.
                if (string.Equals(_emailAddress, value, StringComparison.Ordinal)) return;
                _emailAddress = value;
                (SendMessage as Command)?.ChangeCanExecute();
                RaisePropertyChanged();
            }
        }

        private string _queryMessage;
        public string QueryMessage
        {
            get => _queryMessage;
            set
            {
                if (string.Equals(_queryMessage, value, StringComparison.Ordinal)) return;
                _queryMessage = value;
                (SendMessage as Command)?.ChangeCanExecute();
                RaisePropertyChanged();
            }
        }

        public ICommand SendMessage { get; }

        /// <summary>
        /// Wakes the mail function while the user types, so the send is quick; a failure here
        /// only shows when sending.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, EventArgs e)
        {
            base.ViewIsAppearing(sender, e);
            try
            {
                await _mailSender.WakeUp(Settings.MailFunctionKey);
            }
            catch (Exception)
            {
            }
        }
    }
}
