using Fusion.MobileHealthFund.Core.Models;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial interface IDataService
    {
        /// <summary>The person's tax statements, newest year first.</summary>
        Task<List<TaxStatement>> GetTaxStatements(int personId, CancellationToken cancellationToken);

        /// <summary>The PDF of the person's tax statement for the financial year ending in the given year.</summary>
        Task<byte[]> GetTaxStatementFile(int personId, int year, CancellationToken cancellationToken);
    }
}
