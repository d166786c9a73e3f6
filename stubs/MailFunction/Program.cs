// Stand-in for the mail function, a server that can't be had here. It serves the app's two
// calls on this machine: POST /api/Send stores the email it receives in the outbox folder and
// prints it, refusing a wrong or missing function key (x-functions-key); GET /api/Send wakes it up.
// Settings: --urls (default http://localhost:7071), --FunctionKey, --Outbox.
using System;
using System.IO;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

var app = WebApplication.Create(args);
var key = app.Configuration["FunctionKey"] ?? "local-function-key";
var outbox = Directory.CreateDirectory(app.Configuration["Outbox"] ?? "outbox").FullName;

app.MapGet("/api/Send", () =>
{
	Console.WriteLine("Woken up");
	return Results.Ok();
});
app.MapPost("/api/Send", async (HttpRequest request) =>
{
	if (request.Headers["x-functions-key"] != key)
		return Results.Unauthorized();
	var email = await new StreamReader(request.Body).ReadToEndAsync();
	await File.WriteAllTextAsync(Path.Combine(outbox, $"{DateTime.UtcNow:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.json"), email);
	Console.WriteLine(email);
	return Results.Ok();
});

app.Run(app.Configuration["urls"] == null ? "http://localhost:7071" : null);
