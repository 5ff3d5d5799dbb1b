/*
 * Lists a person's tax statements and downloads one year's file as bytes, through the signed-in
 * client.
 */
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services.Api;

namespace Fusion.MobileHealthFund.Core.Services
{
    public partial class DataService
    {
        public Task<List<TaxStatement>> GetTaxStatements(int personId, CancellationToken cancellationToken) =>
            Api<ITaxStatementsApi>().GetTaxStatements(personId, cancellationToken);

        public async Task<byte[]> GetTaxStatementFile(int personId, int year, CancellationToken cancellationToken)
        {
            // The API takes year before personId, the reverse of this method's order; the content
            // is disposed after it is read.
            using var content = await Api<ITaxStatementsApi>().GetTaxStatementFile(year, personId, cancellationToken);
            return await content.ReadAsByteArrayAsync(cancellationToken);
        }
    }
}
