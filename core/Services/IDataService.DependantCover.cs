using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>Asks to keep an adult dependant on family cover from the given day.</summary>
        Task RequestFamilyCover(int personId, DateTime coverStartDate, CancellationToken cancellationToken);

        /// <summary>Declares that a dependant studies full time, for this year's student cover.</summary>
        Task SubmitStudentDeclaration(int personId, StudentDeclarationRequest declaration, CancellationToken cancellationToken);
    }
}
