using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;

namespace Fusion.MobileHealthFund.Core.ViewModels.Inbox
{
    /// <summary>
    /// One message, handed over as the way to load it: the message itself, or a search for it by
    /// a link's message id.
    /// </summary>
    public class InboxMessageViewModel : BaseViewModel<(Func<CancellationToken, Task<InboxMessage>> LoadMessage, bool FromSearch)>
    {
        private Func<CancellationToken, Task<InboxMessage>> _loadMessage;
        private InboxMessage _message;

        public InboxMessageViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
        }

        public InboxMessage Message { get => _message; set => SetProperty(ref _message, value); }

        public override void Prepare((Func<CancellationToken, Task<InboxMessage>> LoadMessage, bool FromSearch) parameter)
        {
            _loadMessage = parameter.LoadMessage;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            if (_loadMessage != null)
            {
                await RunBusy(async () => Message = await _loadMessage(default));
            }
        }
    }
}
