// Stand-in for the Noticias.RD news web API, which cannot be had here: serves articles and fuel prices from a JSON data file.
// Data file: { "articles": { "covernews": [ {ArticuloID, FuenteID, ..., Adjunto} ], "sportsnews": [...], ... }, "gasprices": [ {ValuacionCombustibleID, ...} ] }
using System.Text.Json.Nodes;
using Microsoft.Extensions.FileProviders;

var root = AppContext.BaseDirectory; // data.json and img/ are copied beside the dll
var app = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = root }).Build();
var dataPath = Path.GetFullPath(app.Configuration["data"] ?? Path.Combine(root, "data.json"));

JsonNode Data(string key) =>
    JsonNode.Parse(File.ReadAllText(dataPath), new JsonNodeOptions { PropertyNameCaseInsensitive = true })?[key];

app.UseStaticFiles(new StaticFileOptions
{
    FileProvider = new PhysicalFileProvider(Path.Combine(root, "img")),
    RequestPath = "/img"
});

app.MapGet("api/articles/gasprices", () => Results.Json(Data("gasprices") ?? new JsonArray()));

app.MapGet("api/articles/{section}/{newspaperID}", (string section, Guid newspaperID, HttpRequest req) =>
{
    var articles = (Data("articles")?[section] as JsonArray ?? new JsonArray())
        .Where(a => newspaperID == Guid.Empty
            || Guid.TryParse((string)a["FuenteID"], out var id) && id == newspaperID)
        .Select(a =>
        {
            var adjunto = (string)a["Adjunto"];
            if (!string.IsNullOrEmpty(adjunto) && !adjunto.Contains("://"))
                a["Adjunto"] = $"{req.Scheme}://{req.Host}{req.PathBase}/{adjunto.TrimStart('/')}";
            return a.DeepClone();
        });
    return Results.Json(articles.ToList());
});

app.Run();
