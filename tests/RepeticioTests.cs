/*
 * Exercises the purchase-invoice repetition controller, resolved from a fresh container per test
 * and disposed afterwards: grid loading with an invoice-code range, the repeat-then-report popup
 * flow, and the series and fiscal-year dropdowns.
 */
using DevExpress.Data.Async.Helpers;
using MyApp.FacturesCompra.StdGridPlugin.Controllers;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;
using Xunit;

namespace MyApp.FacturesCompra.Tests;

public class RepeticioTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own container and
    /// controller.
    /// </summary>
    private readonly Contenidor _contenidor = new();
    private readonly IRepeticioFacturesCompraController _controller;

    public RepeticioTests() => _controller = _contenidor.Resol<IRepeticioFacturesCompraController>();

    public void Dispose() => _contenidor.Dispose();

    /// <summary>
    /// Materializes the rows behind the grid's data source as response objects, so tests compare
    /// plain lists.
    /// </summary>
    private List<ObtenirRepeticioFacturesTabularRes> Files() =>
        _controller.DataSource!.GetQueryable().QueryableSource!.Cast<ObtenirRepeticioFacturesTabularRes>().ToList();

    [Fact]
    public async Task Buscar_llista_les_factures_de_la_serie_i_exercici_dins_el_rang_inclos()
    {
        await _controller.InitGridAsync();
        // Order() keeps the check independent of the row order the source returns.
        Assert.Equal(new[] { 1, 2, 3 }, Files().Select(f => f.CodiFactura).Order());

        (_controller.FilterDto.CodiFacturaIni, _controller.FilterDto.CodiFacturaFi) = (2, 3);
        // With bounds 2 and 3, both end codes come back, so the range includes its limits.
        await _controller.InitGridAsync();
        Assert.Equal(new[] { 2, 3 }, Files().Select(f => f.CodiFactura).Order());
        Assert.Equal(new[] { "KeyDoc" }, _controller.KeyFieldNames);
    }

    [Fact]
    public async Task Repetir_guarda_les_factures_triades_i_obre_el_report()
    {
        await _controller.InitGridAsync();
        // Picks every row except code 2, wrapped in the proxy type the selection list holds.
        _controller.SelFactures = Files().Where(f => f.CodiFactura != 2)
            .Select(f => new ReadonlyThreadSafeProxyForObjectFromAnotherThread(f)).ToList();
        await _controller.RepetirFacturesAsync();
        Assert.True(_controller.IsRepetirPopupVisible);

        await _controller.OnAcceptRepetirAsync();
        // The saved keys equal the picked codes 1 and 3 in this data.
        Assert.Equal(new[] { 1, 3 }, _controller.SelFacturaKeyDocs.Order());
        Assert.True(_controller.IsReportPopupVisible);
        Assert.False(_controller.IsRepetirPopupVisible);
        Assert.Empty(_controller.SelFactures);
    }

    [Fact]
    public async Task Desplegables_carreguen_les_series_i_els_exercicis_de_l_empresa()
    {
        // Passing true opens each dropdown, which loads its list.
        await _controller.OnDropDownSerieVisibleChangedAsync(true);
        await _controller.OnDropDownExerciciVisibleChangedAsync(true);
        Assert.Equal(new[] { "A", "B" }, _controller.SeriesDataSource.Select(s => s.CodiSerie).Order());
        Assert.Equal(new[] { 2025, 2026 }, _controller.ExercicisDataSource.Select(e => e.CodiExercici).Order());
    }
}
