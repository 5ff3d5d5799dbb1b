/*
 * Sends a dependant's request to stay on family cover and their student declaration through the
 * signed-in client.
 */
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        /// <summary>
        /// Only the day of coverStartDate is sent; .Date drops any time of day.
        /// </summary>
        public Task RequestFamilyCover(int personId, DateTime coverStartDate, CancellationToken cancellationToken) =>
            Api<IDependantCoverApi>().RequestFamilyCover(personId, new FamilyCoverRequest(coverStartDate.Date), cancellationToken);

        public Task SubmitStudentDeclaration(int personId, StudentDeclarationRequest declaration, CancellationToken cancellationToken) =>
            Api<IDependantCoverApi>().SubmitStudentDeclaration(personId, declaration, cancellationToken);
    }
}
