// Starts the customer web API stand-in: dotnet run --project stubs/CustomerApi -- --urls http://127.0.0.1:5080
var server = await CustomerApi.ApiServer.StartAsync(args);
await server.App.WaitForShutdownAsync();
