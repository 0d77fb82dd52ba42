// Stand-in for the feedback API server and the helpdesk: in memory, seeded at start from
// seed.json. It checks emails and passwords, registers accounts (each with a company of its own),
// serves forms, keeps locations and uploaded feedback and takes support messages.
// Start: dotnet run --project stubs/Server [-- http://127.0.0.1:5080]
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.ClearProviders();
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json"))).AsObject();
JsonArray List(string name) => data[name].AsArray();
int NextId(string name) => List(name).Select(n => (int)n["Id"]).DefaultIfEmpty().Max() + 1;
JsonObject Find(string name, Func<JsonNode, bool> match) => List(name).FirstOrDefault(match)?.AsObject();
JsonNode Copy(JsonNode node) => node.DeepClone();
var feedback = new JsonArray();
data["Feedback"] = feedback;
data["Support"] = new JsonArray();

JsonNode Account(JsonNode user)
{
    var account = Copy(user).AsObject();
    account.Remove("Password");
    return account;
}

// The rate of a feedback is the answer of its question named "rate".
int? Rate(JsonNode form) =>
    form?["Pages"]?.AsArray().SelectMany(p => p["Sections"].AsArray()).SelectMany(s => s["Questions"].AsArray())
        .Where(q => (string)q["Name"] == "rate").Select(q => int.TryParse((string)q["Answer"], out var r) ? r : (int?)null)
        .FirstOrDefault();

JsonObject Success(bool success, int itemId = 0) => new() { ["Success"] = success, ["ItemId"] = itemId };

void Post(string path, Func<JsonNode, IResult> handle) =>
    app.MapPost(path, async (HttpRequest request) =>
    {
        var body = await JsonNode.ParseAsync(request.Body);
        lock (data)
        {
            return handle(body);
        }
    });

Post("/api/auth/check", body => Results.Json(Success(Find("Users", u => EmailIs(u, body)) != null)));

Post("/api/auth/login", body =>
{
    var user = Find("Users", u => EmailIs(u, body) && (string)u["Password"] == (string)body["Password"]);
    return user == null ? Results.Unauthorized() : Results.Json(Account(user));
});

Post("/api/auth/register", body =>
{
    if (string.IsNullOrWhiteSpace((string)body["Email"]) || string.IsNullOrEmpty((string)body["Password"]) || Find("Users", u => EmailIs(u, body)) != null)
    {
        return Results.BadRequest();
    }
    var company = new JsonObject { ["Id"] = NextId("Companies"), ["Name"] = (string)body["Name"] };
    List("Companies").Add(company);
    var user = new JsonObject
    {
        ["Id"] = NextId("Users"), ["AppId"] = 1, ["FacilityId"] = (int)company["Id"], ["ProjectId"] = 1, ["Role"] = 1,
        ["Name"] = (string)body["Name"], ["Email"] = (string)body["Email"], ["Password"] = (string)body["Password"],
        ["CreationDate"] = DateTimeOffset.UtcNow
    };
    List("Users").Add(user);
    return Results.Json(Account(user));
});

Post("/api/form/list", body => Results.Json(new JsonArray(List("Forms").Where(f => CompanyIs(f, body))
    .Select(f => (JsonNode)new JsonObject { ["Id"] = (int)f["Id"], ["Name"] = (string)f["Name"] }).ToArray())));

Post("/api/form/get", body =>
{
    var form = Find("Forms", f => (int)f["Id"] == (int)body["ItemId"] && CompanyIs(f, body));
    return form == null ? Results.NotFound() : Results.Text(form.ToJsonString(), "application/json");
});

Post("/api/location/list", body => Results.Json(new JsonArray(List("Locations").Where(l => CompanyIs(l, body)).Select(Copy).ToArray())));

Post("/api/location/edit", body =>
{
    var name = (string)body["Model"]?["Name"];
    if (string.IsNullOrWhiteSpace(name))
    {
        return Results.Json(Success(false));
    }
    var location = new JsonObject { ["Id"] = NextId("Locations"), ["CompanyId"] = (int)body["Identity"]["CompanyId"], ["Name"] = name };
    List("Locations").Add(location);
    return Results.Json(Success(true, (int)location["Id"]));
});

Post("/api/audit/create", body =>
{
    var item = new JsonObject
    {
        ["Id"] = NextId("Feedback"), ["CompanyId"] = (int)body["CompanyId"], ["LocationId"] = (int)body["LocationId"],
        ["Rate"] = Rate(body["Form"]), ["CreationDate"] = DateTimeOffset.UtcNow, ["Form"] = Copy(body["Form"])
    };
    feedback.Add(item);
    return Results.Json(Success(true, (int)item["Id"]));
});

// Feedback of one company and location, within the time frame when one is given.
Post("/api/audit/list", body =>
{
    var frame = body["TimeFrameModel"];
    var items = feedback.Where(f => CompanyIs(f, body) && (int)f["LocationId"] == (int)body["LocationId"]
        && (frame == null || (DateTimeOffset)f["CreationDate"] >= (DateTimeOffset)frame["Start"] && (DateTimeOffset)f["CreationDate"] < (DateTimeOffset)frame["Stop"]));
    return Results.Json(new JsonArray(items.Select(f =>
    {
        var item = Copy(f).AsObject();
        item.Remove("Form");
        return (JsonNode)item;
    }).ToArray()));
});

Post("/api/audit/get", body =>
{
    var item = feedback.FirstOrDefault(f => (int)f["Id"] == (int)body["ItemId"] && CompanyIs(f, body));
    return item == null ? Results.NotFound() : Results.Json(Copy(item));
});

Post("/api/support/send", body =>
{
    if (string.IsNullOrWhiteSpace((string)body["Model"]?["Message"]))
    {
        return Results.BadRequest();
    }
    List("Support").Add(Copy(body));
    return Results.Json(Success(true, List("Support").Count));
});

// The support messages taken so far, for a look from outside.
app.MapGet("/api/support", () =>
{
    lock (data)
    {
        return Results.Json(List("Support"));
    }
});

app.Run(args.FirstOrDefault() ?? "http://127.0.0.1:5080");

static bool EmailIs(JsonNode user, JsonNode body) => string.Equals((string)user["Email"], (string)body["Email"], StringComparison.OrdinalIgnoreCase);

static bool CompanyIs(JsonNode item, JsonNode body) => (int)item["CompanyId"] == (int)body["CompanyId"];
