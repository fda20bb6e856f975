/*
 * Hands on the shared provider's plug-ins and raises PluginsChanged each time a .NET hot-reload
 * update is applied to the running program: the runtime calls UpdateApplication on the type that
 * the assembly's MetadataUpdateHandler attribute names.
 */
using System.Reflection.Metadata;
using MyApp.CommonPlugin;

[assembly: MetadataUpdateHandler(typeof(MyApp.FacturesCompra.StdGridPlugin.HotReloadPluginProvider))]

namespace MyApp.FacturesCompra.StdGridPlugin;

public sealed class HotReloadPluginProvider<TPluginApi>
{
    private readonly GenericPluginProvider<TPluginApi> _pluginProvider;

    public HotReloadPluginProvider(GenericPluginProvider<TPluginApi> pluginProvider)
    {
        _pluginProvider = pluginProvider;
        HotReloadPluginProvider.UpdateApplied += () => PluginsChanged?.Invoke(this, EventArgs.Empty);
    }

    public event EventHandler PluginsChanged;

    public IReadOnlyList<TPluginApi> GetPlugins() => _pluginProvider.GetPlugins();
}

public static class HotReloadPluginProvider
{
    internal static event Action UpdateApplied;

    public static void UpdateApplication(Type[] updatedTypes) => UpdateApplied?.Invoke();
}
