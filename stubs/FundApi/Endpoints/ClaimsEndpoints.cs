using System.Text.Json.Nodes;

namespace FundApi
{
    /// <summary>What the claims history searches by.</summary>
    public class ClaimsEndpoints : IEndpoints
    {
        public void Map(WebApplication app)
        {
            app.MapGet("/api/claims/types", (HttpContext context, FundStore store) => context.WithSession(session =>
            {
                lock (store.Lock)
                {
                    return Results.Json(store.Fund["claimTypes"]?.DeepClone() ?? new JsonArray(), FundStore.JsonOptions);
                }
            }));
        }
    }
}
