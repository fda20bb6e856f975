// The runnable host example, standing in for the ERP host: Autofac with the plug-in's module and
// the host's registrations, the seeded SQLite database, the menu and the page for each href.
using Autofac;
using Autofac.Extensions.DependencyInjection;
using MyApp.FacturesCompra.StdGridPlugin;
using MyApp.Host.Serveis;
using MyAppExt.Db.Contexts;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
builder.Host.ConfigureContainer<ContainerBuilder>(container =>
{
    container.RegisterModule<PluginModule>();
    container.RegistraHost(typeof(PluginModule).Assembly);
});
builder.Services.AfegeixServeisHost(builder.Configuration);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();

var app = builder.Build();
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<ExtendedAppDbContext>().CreaAmbDadesInicials();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<Host.Components.App>().AddInteractiveServerRenderMode();
app.Run();
