using Autofac;
using Autofac.Core;
using MyApp.FacturesCompra.StdGridPlugin;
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
}
