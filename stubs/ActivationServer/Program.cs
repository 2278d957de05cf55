// Stand-in for the activation server. It is a licence server, so it always refuses:
// POST /user/active answers USER_PARAMS_ERROR for an empty code and USER_BARCODE_NOT_EXIST for any other.
var app = WebApplication.CreateBuilder(args).Build();

app.MapPost("/user/active", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    string code = string.IsNullOrEmpty(form["code"]) ? "USER_PARAMS_ERROR" : "USER_BARCODE_NOT_EXIST";
    return Results.Json(new { result = "fail", code });
});

app.Run();
