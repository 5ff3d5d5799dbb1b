/*
 * Declares two Refit posts about a dependant, each addressed through the {personId} path segment
 * with its details in a body record.
 */
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls about a dependant's cover: family cover and student declarations.</summary>
    public interface IDependantCoverApi
    {
        /// <summary>
        /// Sends only the date the family cover should start.
        /// </summary>
        [Post("/api/dependants/{personId}/familycover")]
        Task RequestFamilyCover(int personId, [Body] FamilyCoverRequest request, CancellationToken cancellationToken);

        [Post("/api/dependants/{personId}/studentdeclaration")]
        Task SubmitStudentDeclaration(int personId, [Body] StudentDeclarationRequest declaration, CancellationToken cancellationToken);
    }

    public record FamilyCoverRequest(DateTime CoverStartDate);

    /// <summary>
    /// The study years are plain ints and StudyingFullTime is a flag; StudyPeriod is free text.
    /// </summary>
    public record StudentDeclarationRequest(string Institution, int YearCommences, int YearConcludes, string StudyPeriod, bool StudyingFullTime);
}
