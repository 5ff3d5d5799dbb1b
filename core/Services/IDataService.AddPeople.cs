using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.AddPeople;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The fund's age limits for newborns and dependants, and how far ahead cover may start.</summary>
        Task<AddPeopleRules> GetAddPeopleRules(CancellationToken cancellationToken);

        /// <summary>Adds the people to the membership; gives them as the membership now lists them.</summary>
        Task<List<Person>> AddPeople(AddMembershipPeopleRequest request, CancellationToken cancellationToken);
    }
}
