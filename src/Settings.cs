namespace RandomPick
{
    /// <summary>
    /// Where the mail function listens and its key; the defaults are a function run on this machine.
    /// </summary>
    public static class Settings
    {
        public static string MailFunctionAddress { get; set; } = "http://localhost:7071/api";

        public static string MailFunctionKey { get; set; } = "local-function-key";
    }
}
