/*
 * Requires a previous fund name before going on: Next sets or clears the single error and
 * continues through GoOnFrom only when a name is there.
 */
using Fusion.MobileHealthFund.Core.Services;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople
{
    /// <summary>The fund the person being added is transferring from.</summary>
    public class PreviousHealthFundDetailsViewModel : AddPeopleFlowViewModel
    {
        public PreviousHealthFundDetailsViewModel(IBvmConstructor bvmConstructor) : base(bvmConstructor)
        {
            Subtitle = Resources.AddPeoplePreviousFundSubtitle;
            NextCommand = new MvxAsyncCommand(async () =>
            {
                // Blank or whitespace-only text counts as missing, and a filled name clears the
                // error left by an earlier press.
                PreviousFundNameErrorMessage = string.IsNullOrWhiteSpace(NewPerson.PreviousHealthFundText) ? Resources.AddPeoplePreviousFundRequired : null;
                if (PreviousFundNameErrorMessage == null)
                {
                    await GoOnFrom(3);
                }
            });
        }

        public string PreviousFundNameErrorMessage { get; set; }

        public IMvxAsyncCommand NextCommand { get; }
    }
}
