namespace RandomPick.PageModels
{
    /// <summary>
    /// A message from the Contact Us page, sent as the body of the mail function's Send.
    /// </summary>
    public class OutgoingEmail
    {
        public string EmailAddress { get; set; }

        public string Message { get; set; }
    }
}
