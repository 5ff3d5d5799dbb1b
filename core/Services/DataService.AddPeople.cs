/*
 * Reads the fund's rules for adding people and sends the request to add them, both through the
 * signed-in client; the people come back as the membership now lists them.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<AddPeopleRules> GetAddPeopleRules(CancellationToken cancellationToken) => Api<IAddPeopleApi>().GetAddPeopleRules(cancellationToken);

        public Task<List<Person>> AddPeople(AddMembershipPeopleRequest request, CancellationToken cancellationToken) => Api<IAddPeopleApi>().AddPeople(request, cancellationToken);
    }
}
