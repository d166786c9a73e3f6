/*
 * Refit client for a remote mail function; both calls send the caller's function key in the
 * x-functions-key header.
 */
namespace RandomPick.PageModels
{
    using System.Threading.Tasks;

    using Refit;

    public interface IMailSender
    {
        [Post("/Send")]
        Task SendEmail(OutgoingEmail email, [Header("x-functions-key")] string authorization);

        [Get("/Send")]
        Task WakeUp([Header("x-functions-key")] string authorization);
    }
}
