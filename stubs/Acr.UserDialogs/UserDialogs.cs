// Stand-in for the Acr.UserDialogs package: the dialog service contract and the configs the app
// passes it. The web app's UserDialogs shows them as modals.
namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null);
        Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null);
    }

    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
    }

    public class ConfirmConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
    }

    /// <summary>The package's entry point; the app reaches dialogs through IUserDialogs instead.</summary>
    public static class UserDialogs
    {
    }
}
