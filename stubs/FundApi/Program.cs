// Stand-in for the fund's member API: the endpoints the app calls, over data kept in memory and
// seeded from Data/seed.json. Codes it "sends" by SMS or email are printed to its console.
using FundApi;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton(_ => FundStore.Load(Path.Combine(AppContext.BaseDirectory, "Data", "seed.json")));
builder.Services.AddCors(options => options.AddDefaultPolicy(policy => policy.AllowAnyOrigin().AllowAnyHeader().AllowAnyMethod()));

var app = builder.Build();
app.UseCors();

// Each job's endpoints live in their own IEndpoints class under Endpoints/.
foreach (var type in typeof(Program).Assembly.GetTypes().Where(type => typeof(IEndpoints).IsAssignableFrom(type) && type.IsClass))
{
    ((IEndpoints)Activator.CreateInstance(type)).Map(app);
}
app.MapPost("/Exceptions", (ExceptionReport report, ILogger<FundStore> logger) =>
{
    logger.LogWarning("App reported: {Message}", report.Message);
    return Results.NoContent();
});

app.Run();

record ExceptionReport(string Message, string StackTrace);

public partial class Program
{
}
