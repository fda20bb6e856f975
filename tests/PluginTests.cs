/*
 * Checks the plug-in's wiring. Every service that PluginModule registers must resolve once the
 * host's registrations are added. The menu must give two purchasing entries whose links map to the
 * two screens. PluginListModel must list the registered plug-ins and report a change when the
 * hot-reload update handler runs.
 */
using Autofac;
using Autofac.Core;
using MyApp.FacturesCompra.StdGridPlugin;
using MyApp.FacturesCompra.StdGridPlugin.Components;
using MyApp.HtmlFragmentPlugin.Abstractions;
using MyApp.NavigationPlugin.Abstractions;
using System.Reflection;
using System.Reflection.Metadata;
using Xunit;

namespace MyApp.FacturesCompra.Tests;

public class PluginTests
{
    [Fact]
    public void Cada_servei_que_registra_PluginModule_es_resol()
    {
        var modul = new ContainerBuilder();
        modul.RegisterModule<PluginModule>();
        // A container of the module alone serves only to list the service types it registers; they
        // are resolved in the full container, where the host supplies their dependencies.
        var serveis = modul.Build().ComponentRegistry.Registrations
            .SelectMany(r => r.Services).OfType<TypedService>().Select(s => s.ServiceType).Distinct().ToList();
        Assert.Contains(typeof(PluginListModel<MyApp.HtmlFragmentPlugin.Abstractions.IHtmlFragmentPlugin>), serveis);

        using var contenidor = new Contenidor();
        Assert.All(serveis, tipus => Assert.NotNull(contenidor.Scope.Resolve(tipus)));
    }

    [Fact]
    public async Task Menu_dona_les_dues_entrades_de_compres_i_cada_href_obre_la_seva_pantalla()
    {
        using var contenidor = new Contenidor();
        // RegistraHost registers the INavigationPlugin types of the plug-in assembly, and exactly
        // one must be found.
        var items = await contenidor.Resol<IEnumerable<INavigationPlugin>>().Single().GetNavigationItemsAsync();
        Assert.Equal(new[] { ("NAV_COMPRES", 3, "Emisió factures"), ("NAV_COMPRES", 4, "Repetició fac.") },
            items.Select(i => (i.GroupKey, i.Weight, i.EtiquetaOpcio)));
        Assert.Equal(new[] { typeof(EmisioFacturesCompra), typeof(RepeticioFacturesCompra) },
            items.Select(i => PluginComponent.Dicc[i.Href]));
    }

    /// <summary>
    /// A fragment plug-in with no members, so the test can register known instances.
    /// </summary>
    private sealed class Fragment : IHtmlFragmentPlugin { }

    [Fact]
    public void PluginListModel_llista_els_plugins_i_avisa_quan_s_aplica_una_actualitzacio()
    {
        var fragments = new[] { new Fragment(), new Fragment() };
        using var contenidor = new Contenidor(builder =>
        {
            foreach (var fragment in fragments) builder.RegisterInstance(fragment).As<IHtmlFragmentPlugin>();
        });
        var model = contenidor.Resol<PluginListModel<IHtmlFragmentPlugin>>();
        // The model keeps the two instances in registration order.
        Assert.Equal(fragments, model.Plugins);

        var canvis = new List<string?>();
        model.PropertyChanged += (_, e) => canvis.Add(e.PropertyName);
        var handler = typeof(PluginModule).Assembly.GetCustomAttribute<MetadataUpdateHandlerAttribute>()!.HandlerType;
        // Runs the hot-reload handler the assembly declares, calling its static UpdateApplication
        // with a null list of changed types, and expects exactly one PropertyChanged, for Plugins.
        handler.GetMethod("UpdateApplication")!.Invoke(null, new object?[] { null });
        Assert.Equal(new[] { nameof(model.Plugins) }, canvis);
    }
}
