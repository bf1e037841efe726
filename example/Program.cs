using com.evrivo.lib.BlazorComponents.Components.ContextMenu;
using com.evrivo.lib.BlazorComponents.JsInterop;
using Example.Components;

var builder = WebApplication.CreateBuilder(args);
// dotnet run starts in Production, where the library's contextMenu.js and domHelper.js are served
// only with this.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddScoped<IContextMenuService, ContextMenuService>();
builder.Services.AddScoped<IDomHelper, DomHelper>();

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
