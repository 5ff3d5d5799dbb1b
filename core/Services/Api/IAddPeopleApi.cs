/*
 * Declares two Refit calls: one reads the rules for adding people, the other posts the people to
 * add and returns a list of Person.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Models.AddPeople;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for adding people to the membership.</summary>
    public interface IAddPeopleApi
    {
        /// <summary>
        /// Returns the rules, probably for the add-people screen to check entries against before
        /// AddPeople is called.
        /// </summary>
        [Get("/api/membership/people/rules")]
        Task<AddPeopleRules> GetAddPeopleRules(CancellationToken cancellationToken);

        [Post("/api/membership/people")]
        Task<List<Person>> AddPeople([Body] AddMembershipPeopleRequest request, CancellationToken cancellationToken);
    }
}
