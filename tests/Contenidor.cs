// Builds the container as the host example does (PluginModule and the host's registrations, with
// its settings) over a new seeded database of its own.
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MyApp.FacturesCompra.StdGridPlugin;
using MyApp.Host.Serveis;
using MyAppExt.Db.Contexts;

namespace MyApp.FacturesCompra.Tests;

public sealed class Contenidor : IDisposable
{
    private readonly string _db = Path.Combine(Path.GetTempPath(), $"factures-{Guid.NewGuid():N}.db");

    public Contenidor(Action<ContainerBuilder>? registra = null)
    {
        var config = new ConfigurationBuilder().AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ConnectionStrings:Db"] = $"Data Source={_db}" }).Build();
        var builder = new ContainerBuilder();
        builder.Populate(new ServiceCollection().AfegeixServeisHost(config));
        builder.RegisterModule<PluginModule>();
        builder.RegistraHost(typeof(PluginModule).Assembly);
        registra?.Invoke(builder);
        Container = builder.Build();
        Scope = Container.BeginLifetimeScope();
        Scope.Resolve<ExtendedAppDbContext>().CreaAmbDadesInicials();
    }

    public IContainer Container { get; }

    /// <summary>One user's scope, as a Blazor circuit has.</summary>
    public ILifetimeScope Scope { get; }

    public T Resol<T>() where T : notnull => Scope.Resolve<T>();

    public void Dispose()
    {
        Container.Dispose();
        SqliteConnection.ClearAllPools();
        File.Delete(_db);
    }
}
