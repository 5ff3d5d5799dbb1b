/*
 * Lets a signed-in member choose which person of the membership they act as. Initialize loads the
 * membership and offers only the people the member may manage. Choosing one stores that person's
 * id in user settings, and then the sign-in carries on. The sign-in that Prepare receives is kept
 * only so its navigation parameters can be passed on.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using MvvmCross.Commands;

namespace Fusion.MobileHealthFund.Core.ViewModels
{
    /// <summary>A member whose membership has several people says which of them they are.</summary>
    public class MemberSelectionViewModel : BaseViewModel<MfaSignIn>
    {
        private readonly IDeepLinkHelper _deepLinkHelper;
        private MfaSignIn _signIn;
        private List<Person> _people = new List<Person>();

        public MemberSelectionViewModel(IBvmConstructor bvmConstructor, IDeepLinkHelper deepLinkHelper) : base(bvmConstructor)
        {
            _deepLinkHelper = deepLinkHelper;
            Subtitle = Resources.SelectProfile;
            PersonSelectedCommand = new MvxAsyncCommand<Person>(PersonSelected);
        }

        public List<Person> People { get => _people; set => SetProperty(ref _people, value); }

        public IMvxAsyncCommand<Person> PersonSelectedCommand { get; }

        public override void Prepare(MfaSignIn parameter)
        {
            _signIn = parameter;
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            await RunBusy(async () => People = (await DataService.GetMembership(default)).People.Where(person => person.CanManageMember).ToList());
        }

        private async Task PersonSelected(Person person)
        {
            // The id is saved before going on, so later lookups by person id, such as the feedback
            // review's name, find the chosen person. A null sign-in goes on with no navigation
            // parameters.
            await UserSettings.SetPersonId(person.PersonId);
            await SignInCompletion.GoOn(NavigationService, _deepLinkHelper, _signIn?.NavigationParameters);
        }
    }
}
