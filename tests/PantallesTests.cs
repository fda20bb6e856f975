/*
 * Renders the issue screen and the repeat screen with bUnit, taking every service bUnit lacks from
 * the test container's scope. It drives them through their buttons, checkboxes and radio inputs.
 * Each test points PRINT_SPOOL at its own temporary folder and reads back whatever lines were
 * written under it. Search and invoicing finish asynchronously, so results are awaited with
 * WaitForAssertion before they are checked.
 */
using Autofac.Extensions.DependencyInjection;
using AngleSharp.Dom;
using Bunit;
using MyApp.Common.Data.Models;
using MyApp.FacturesCompra.StdGridPlugin.Components;
using MyApp.Host.Serveis;
using Xunit;

namespace MyApp.FacturesCompra.Tests;

/// <summary>Both screens rendered with the container built as the host builds it.</summary>
public class PantallesTests : IDisposable
{
    private readonly Contenidor _contenidor = new();
    private readonly BunitContext _bunit = new();
    private readonly string _cua = Path.Combine(Path.GetTempPath(), $"spool-{Guid.NewGuid():N}");

    public PantallesTests()
    {
        // The fallback provider is the same scope that Resol uses, so the screens and the asserts
        // share one toast service.
        _bunit.Services.AddFallbackServiceProvider(new AutofacServiceProvider(_contenidor.Scope));
        // The variable is process-wide and is set again for each test instance; the folder need
        // not exist, and Impres treats a missing folder as nothing printed.
        Environment.SetEnvironmentVariable("PRINT_SPOOL", _cua);
    }

    public void Dispose()
    {
        _bunit.Dispose();
        _contenidor.Dispose();
        if (Directory.Exists(_cua)) Directory.Delete(_cua, true);
    }

    /// <summary>
    /// Matches the button's whole text; Single fails the test if no button, or more than one, has
    /// it.
    /// </summary>
    private static void Clica(IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> cut, string text) =>
        cut.FindAll("button").Single(b => b.TextContent == text).Click();

    /// <summary>
    /// The text of each body row's second cell, in the order shown.
    /// </summary>
    private static IEnumerable<string> Files(IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> cut) =>
        cut.FindAll("tbody tr").Select(fila => fila.Children[1].TextContent);

    private string[] Impres() => Directory.Exists(_cua) ? Directory.GetFiles(_cua, "*", SearchOption.AllDirectories)
        .SelectMany(File.ReadAllLines).ToArray() : [];

    private IRenderedComponent<Microsoft.AspNetCore.Components.IComponent> BuscaITria<T>(int files, params int[] triades)
        where T : Microsoft.AspNetCore.Components.IComponent
    {
        var cut = (IRenderedComponent<Microsoft.AspNetCore.Components.IComponent>)(object)_bunit.Render<T>();
        Clica(cut, "Buscar");
        // Waits until the search has filled the given number of rows, then ticks the checkboxes by
        // row position.
        cut.WaitForAssertion(() => Assert.Equal(files, cut.FindAll("tbody tr").Count));
        foreach (int fila in triades) cut.FindAll("tbody input[type=checkbox]")[fila].Change(true);
        return cut;
    }

    [Fact]
    public void Emissio_factura_els_albarans_triats()
    {
        var cut = BuscaITria<EmisioFacturesCompra>(3, 0, 1);
        // Rows 0 and 1, picked above, are the ones whose second cell reads 7 and 2.
        Assert.Equal(new[] { "7", "2", "1" }, Files(cut));
        Clica(cut, "Facturar");
        // Impressió chosen, then "Mostrar factura" unticked again: nothing is shown or printed.
        cut.Find("[role=dialog] input[type=checkbox]").Change(true);
        cut.Find("input[type=radio][value=Impresio]").Change("Impresio");
        cut.Find("[role=dialog] input[type=checkbox]").Change(false);
        Clica(cut, "Si");

        // Only the unpicked row remains, the dialog is closed and the spool stays empty.
        cut.WaitForAssertion(() => Assert.Equal(new[] { "1" }, Files(cut)));
        Assert.Equal(AdsToastLevel.Success, _contenidor.Resol<AdsToastService>().Toasts.Single().Nivell);
        Assert.Empty(cut.FindAll("[role=dialog]"));
        Assert.Empty(Impres());
    }

    [Fact]
    public void Emissio_amb_mostrar_factura_i_impressio_mostra_i_imprimeix_la_factura_nova()
    {
        var cut = BuscaITria<EmisioFacturesCompra>(3, 2);
        Clica(cut, "Facturar");
        cut.Find("[role=dialog] input[type=checkbox]").Change(true);
        cut.Find("input[type=radio][value=Impresio]").Change("Impresio");
        Clica(cut, "Si");

        // Waits for the popup's report line, then requires the same text among the lines written
        // to the spool.
        cut.WaitForAssertion(() => Assert.Contains("4 | ", cut.Find(".report-popup li").TextContent));
        Assert.Contains(cut.Find(".report-popup li").TextContent, Impres());
    }

    [Fact]
    public void Repeticio_mostra_i_imprimeix_les_factures_triades()
    {
        var cut = BuscaITria<RepeticioFacturesCompra>(3, 0, 2);
        Clica(cut, "Repetir");
        // The repeat screen has no show checkbox; choosing Impresio alone must both show and
        // print.
        cut.Find("input[type=radio][value=Impresio]").Change("Impresio");
        Clica(cut, "Si");

        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".report-popup li").Count));
        var linies = cut.FindAll(".report-popup li").Select(li => li.TextContent).ToArray();
        // The lines come in invoice-number order, and the printed lines must equal the popup's in
        // the same order.
        Assert.Equal(new[] { "1", "3" }, linies.Select(l => l.Split(" | ")[0]));
        Assert.Equal(linies, Impres());
    }
}
