/*
 * Supplies two fixed menu entries in the NAV_COMPRES group, one linking to emisiofactures and one
 * to repeticiofactures, with weights 3 and 4. The list is built once in the constructor, and every
 * call returns that same instance inside an already completed task.
 */
using MyApp.NavigationPlugin.Abstractions;
using System.Threading.Tasks;

namespace MyApp.FacturesCompra.StdGridPlugin;

public sealed class HtmlFragmentNavigationPlugin : INavigationPlugin
{
    private readonly IReadOnlyList<NavigationItem> _navigationItems;

    public HtmlFragmentNavigationPlugin()
    {
        _navigationItems =
        [
            new NavigationItem(
                GroupKey: "NAV_COMPRES",
                Weight: 3,
                EtiquetaOpcio: "Emisió factures",
                Href: "emisiofactures",
                IconCss: "fa-solid fa-file-invoice"),
            new NavigationItem(
                GroupKey: "NAV_COMPRES",
                Weight: 4,
                EtiquetaOpcio: "Repetició fac.",
                Href: "repeticiofactures",
                IconCss: "fa-solid fa-receipt")
        ];
    }

    public Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync() =>
        Task.FromResult(_navigationItems);
}
