using Autofac;
using Autofac.Core;
using MyApp.FacturesCompra.StdGridPlugin;
using MyApp.FacturesCompra.StdGridPlugin.Components;
using MyApp.NavigationPlugin.Abstractions;
using Xunit;

namespace MyApp.FacturesCompra.Tests;

public class PluginTests
{
    [Fact]
    public void Cada_servei_que_registra_PluginModule_es_resol()
    {
        var modul = new ContainerBuilder();
        modul.RegisterModule<PluginModule>();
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
        var items = await contenidor.Resol<IEnumerable<INavigationPlugin>>().Single().GetNavigationItemsAsync();
        Assert.Equal(new[] { ("NAV_COMPRES", 3, "Emisió factures"), ("NAV_COMPRES", 4, "Repetició fac.") },
            items.Select(i => (i.GroupKey, i.Weight, i.EtiquetaOpcio)));
        Assert.Equal(new[] { typeof(EmisioFacturesCompra), typeof(RepeticioFacturesCompra) },
            items.Select(i => PluginComponent.Dicc[i.Href]));
    }
}
