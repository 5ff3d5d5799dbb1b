using Fusion.MobileHealthFund.Core.Models;
using Refit;

namespace Fusion.MobileHealthFund.Core.Services.Api
{
    /// <summary>The member API's calls for the membership's tax statements.</summary>
    public interface ITaxStatementsApi
    {
        [Get("/api/taxstatements")]
        Task<List<TaxStatement>> GetTaxStatements(int personId, CancellationToken cancellationToken);

        /// <summary>The statement's PDF.</summary>
        [Get("/api/taxstatements/{year}")]
        Task<HttpContent> GetTaxStatementFile(int year, int personId, CancellationToken cancellationToken);
    }
}
