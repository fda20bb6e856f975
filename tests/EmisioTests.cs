/*
 * Drives the invoicing screen's controller and the invoicing request against a container built per
 * test. xUnit makes a new instance, and so a new Contenidor, for each test, so every test starts
 * from its own freshly seeded database. Searches set the controller's filter and call
 * InitGridAsync, then read the rows back from the grid's data source. Toasts are read from
 * AdsToastService resolved in the same scope; it is the instance the controller uses, because the
 * host registers it per scope both as itself and as IAdsToastService. The request tests send
 * FacturarAlbaransCompraReq through MediatR and then check whether the database changed.
 */
using DevExpress.Data.Async.Helpers;
using FluentValidation;
using MediatR;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Common.Data.Models;
using MyApp.FacturesCompra.StdGridPlugin.Controllers;
using MyApp.FacturesCompra.StdGridPlugin.Data.Requests;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;
using MyApp.Host.Serveis;
using MyAppExt.Db.Contexts;
using Xunit;

namespace MyApp.FacturesCompra.Tests;

public class EmisioTests : IDisposable
{
    private readonly Contenidor _contenidor = new();
    private readonly IEmisioFacturesCompraController _controller;

    public EmisioTests() => _controller = _contenidor.Resol<IEmisioFacturesCompraController>();

    public void Dispose() => _contenidor.Dispose();

    /// <summary>
    /// Reads the rows straight from the queryable behind the grid's instant-feedback source, so it
    /// reflects the last InitGridAsync and needs DataSource to be set first.
    /// </summary>
    private List<ObtenirAlbaransCompraFacturablesTabularRes> Files() =>
        _controller.DataSource!.GetQueryable().QueryableSource!.Cast<ObtenirAlbaransCompraFacturablesTabularRes>().ToList();

    /// <summary>
    /// Every search uses company 1, and the rows come back as sorted key numbers so the asserts
    /// don't depend on the grid's order.
    /// </summary>
    private async Task<List<int>> BuscaAsync(string serie, int proveidor, DateTime dataIni, DateTime dataFi)
    {
        _controller.FilterDto.Serie = new SerieMinimalRes { CodiEmpresa = 1, CodiSerie = serie };
        _controller.FilterDto.Proveidor = new ProveidorMinimalRes { CodiEmpresa = 1, CodiProveidor = proveidor };
        (_controller.FilterDto.DataIni, _controller.FilterDto.DataFi) = (dataIni, dataFi);
        await _controller.InitGridAsync();
        return Files().Select(f => f.KeyDoc).Order().ToList();
    }

    [Fact]
    public async Task Buscar_filtra_per_serie_proveidor_i_dates_incloses_i_deixa_fora_els_facturats()
    {
        // The first load, with the filter as the controller starts it, gives 101, 102 and 108; the
        // searches below then narrow by series, supplier and date range.
        await _controller.InitGridAsync();
        Assert.Equal(new[] { 101, 102, 108 }, Files().Select(f => f.KeyDoc).Order());
        Assert.Equal(new[] { 102, 108 }, await BuscaAsync("A", 1, new(2026, 3, 1), new(2026, 6, 30)));
        Assert.Equal(new[] { 104 }, await BuscaAsync("A", 2, new(2026, 1, 1), new(2026, 12, 31)));
        Assert.Equal(new[] { 105 }, await BuscaAsync("B", 1, new(2026, 1, 1), new(2026, 12, 31)));
        // A range whose start and end are the same day still returns a row, which shows that both
        // ends are included.
        Assert.Equal(new[] { 106 }, await BuscaAsync("A", 1, new(2025, 12, 31), new(2025, 12, 31)));
    }

    [Fact]
    public async Task Buscar_mostra_el_total_amb_els_decimals_de_la_moneda()
    {
        await _controller.InitGridAsync();
        // ToString uses the current culture, so the expected text is built the same way as the
        // grid's: two decimals for 101's total and none for 103's 15000.
        Assert.Equal(1234.5m.ToString("N2"), Files().Single(f => f.KeyDoc == 101).ImportTotalAmbMask);
        Assert.Equal(new[] { 103 }, await BuscaAsync("A", 3, new(2026, 1, 1), new(2026, 12, 31)));
        Assert.Equal(15000m.ToString("N0"), Files().Single().ImportTotalAmbMask);
        Assert.Equal(new[] { "Id" }, _controller.KeyFieldNames);
    }

    [Fact]
    public async Task Facturar_si_factura_els_albarans_triats_refresca_la_graella_i_neteja_la_seleccio()
    {
        await _controller.InitGridAsync();
        // Every row but 102 is picked, wrapped the way the instant-feedback grid hands over
        // selected rows that live on another thread.
        _controller.SelAlbarans = Files().Where(f => f.KeyDoc != 102)
            .Select(f => new ReadonlyThreadSafeProxyForObjectFromAnotherThread(f)).ToList();
        Assert.True(_controller.GetIsFacturarButtonEnabled());

        await _controller.FacturarModelAsync();
        Assert.True(_controller.IsFacturarPopupVisible);
        await _controller.OnAcceptFacturarAsync();

        // The text is the host's result-map message for a code above 0.
        var toast = _contenidor.Resol<AdsToastService>().Toasts.Single();
        Assert.Equal(AdsToastLevel.Success, toast.Nivell);
        Assert.Equal("Albarans facturats correctament", toast.Missatge);
        // The grid is reloaded without the invoiced 101 and 108; the row selection is emptied
        // while SelAlbaraKeyDocs still holds the invoiced keys.
        Assert.Equal(new[] { 102 }, Files().Select(f => f.KeyDoc));
        Assert.Empty(_controller.SelAlbarans);
        Assert.Equal(new[] { 101, 108 }, _controller.SelAlbaraKeyDocs.Order());
        Assert.False(_controller.IsFacturarPopupVisible);
    }

    [Fact]
    public async Task Facturar_sense_albarans_dona_error_i_deixa_el_dialeg_obert()
    {
        await _controller.InitGridAsync();
        // Nothing is selected, so the request is rejected: an error toast, the dialog kept open
        // and all three rows still in the grid.
        await _controller.FacturarModelAsync();
        await _controller.OnAcceptFacturarAsync();

        Assert.Equal(AdsToastLevel.Error, _contenidor.Resol<AdsToastService>().Toasts.Single().Nivell);
        Assert.True(_controller.IsFacturarPopupVisible);
        Assert.Equal(3, Files().Count);
    }

    [Fact]
    public async Task Desplegables_carreguen_les_series_i_els_proveidors_de_l_empresa()
    {
        await _controller.OnDropDownSerieVisibleChangedAsync(true);
        await _controller.OnDropDownProveidorVisibleChangedAsync(true);
        Assert.Equal(new[] { "A", "B" }, _controller.SeriesDataSource.Select(s => s.CodiSerie).Order());
        Assert.Equal(new[] { 1, 2, 3 }, _controller.ProveidorsDataSource.Select(p => p.CodiProveidor).Order());
    }

    /// <summary>
    /// A request for company 1, channel 1, series A and year 2026, invoiced and posted on 1 July
    /// 2026; with no keys it carries an empty list, not null.
    /// </summary>
    private FacturarAlbaransCompraReq Peticio(params int[] keyDocs) => new()
    {
        CodiEmpresa = 1, CodiCanal = 1, CodiSerie = "A", CodiExercici = 2026,
        DataFacturacio = new(2026, 7, 1), DataComptable = new(2026, 7, 1), KeyDocs = keyDocs.ToList(),
    };

    [Fact]
    public async Task Peticio_sense_albarans_o_amb_albarans_no_pendents_es_rebutja_sense_canvis()
    {
        var mediator = _contenidor.Resol<IMediator>();
        // An empty request fails with code -1 and the invalid-request text as its only message.
        var buida = await mediator.Send(Peticio());
        Assert.False(buida.Succeeded);
        Assert.Equal("Petició no vàlida: cal seleccionar almenys un albarà", buida.Messages.Single());
        Assert.Equal(-1, buida.Data!.ResultCode);

        // 101 is pending but 107 is not, so the whole request is refused with code -2.
        var noPendent = await mediator.Send(Peticio(101, 107));
        Assert.False(noPendent.Succeeded);
        Assert.Equal(-2, noPendent.Data!.ResultCode);
        Assert.Equal("Algun albarà ja no està pendent de facturar", noPendent.Data.ResultMessage);

        var ctx = _contenidor.Resol<ExtendedAppDbContext>();
        // There are still four invoices and 101 has no invoice, so a refused request writes
        // nothing.
        Assert.Equal(4, ctx.FacturesCompra.Count());
        Assert.Null(ctx.AlbaransCompra.Single(a => a.KeyDoc == 101).FacturaKeyDoc);
    }

    [Fact]
    public async Task Peticio_valida_factura_en_una_transaccio_i_torna_el_codi_1()
    {
        // 101 and 104 give two new invoices over the four already there, because the host service
        // makes one invoice per supplier. The code returned is still 1, not the number of invoices
        // made.
        var resultat = await _contenidor.Resol<IMediator>().Send(Peticio(101, 104));
        Assert.True(resultat.Succeeded);
        Assert.Equal(1, resultat.Data!.ResultCode);
        Assert.Equal("Albarans facturats correctament", resultat.Messages.Single());
        Assert.Equal(6, _contenidor.Resol<ExtendedAppDbContext>().FacturesCompra.Count());
    }

    [Theory]
    [InlineData(null, false)]
    [InlineData(new int[0], false)]
    [InlineData(new[] { 101 }, true)]
    public void Validador_exigeix_almenys_un_albara(int[]? keyDocs, bool valid)
    {
        // The null case really passes a null list, since the ! only quiets the compiler; an empty
        // list and a null list must each give exactly one error with the same message.
        var resultat = _contenidor.Resol<IValidator<FacturarAlbaransCompraReq>>()
            .Validate(new FacturarAlbaransCompraReq { KeyDocs = keyDocs?.ToList()! });
        Assert.Equal(valid, resultat.IsValid);
        Assert.Equal(valid ? 0 : 1, resultat.Errors.Count);
        Assert.All(resultat.Errors, e => Assert.Equal("Cal seleccionar almenys un albarà per facturar", e.ErrorMessage));
    }
}
