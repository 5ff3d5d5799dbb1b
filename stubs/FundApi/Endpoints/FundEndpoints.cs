using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>What the member API tells anyone about the fund itself.</summary>
    public class FundEndpoints : IEndpoints
    {
        public void Map(WebApplication app)
        {
            app.MapGet("/api/fund/contact", (FundStore store) => Results.Json(store.Fund["contact"], FundStore.JsonOptions));
        }
    }
}
