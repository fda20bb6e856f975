/*
 * Exposes the provider's plugins as a bindable property and raises PropertyChanged for Plugins
 * each time the provider reports that its plugin set changed, so bound views re-read the list.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace MyApp.FacturesCompra.StdGridPlugin;

public sealed class PluginListModel<TPluginApi> : INotifyPropertyChanged
{
    private readonly HotReloadPluginProvider<TPluginApi> _pluginProvider;

    public PluginListModel(HotReloadPluginProvider<TPluginApi> pluginProvider)
    {
        _pluginProvider = pluginProvider;
        _pluginProvider.PluginsChanged += PluginProvider_PluginsChanged;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Not cached: every read asks the provider again.
    /// </summary>
    public IReadOnlyList<TPluginApi> Plugins => _pluginProvider.GetPlugins();

    private void PluginProvider_PluginsChanged(object sender, EventArgs e)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Plugins)));
    }
}
