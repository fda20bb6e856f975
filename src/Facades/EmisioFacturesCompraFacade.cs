/*
 * Loads the session company's delivery notes that can be invoiced, sends the invoicing request
 * through MediatR and fills the series and supplier lists. The context comes from the scope, so
 * the query handed back stays usable while the grid reads it.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.FacturesCompra.StdGridPlugin.Data.Projections;
using MyApp.FacturesCompra.StdGridPlugin.Data.Requests;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.FacturesCompra.StdGridPlugin.Facades;

public class EmisioFacturesCompraFacade : IEmisioFacturesCompraFacade {
	private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
	private readonly IAlbaraCompraTabularProj _albaraCompraTabularProj;
	private readonly ISessioInfoService _sessioInfoService;
	private readonly IMediator _mediator;

	public EmisioFacturesCompraFacade(IDbCtxWrapperFactory dbCtxWrapperFactory, IAlbaraCompraTabularProj albaraCompraTabularProj,
		ISessioInfoService sessioInfoService, IMediator mediator) {
		_dbCtxWrapperFactory = dbCtxWrapperFactory;
		_albaraCompraTabularProj = albaraCompraTabularProj;
		_sessioInfoService = sessioInfoService;
		_mediator = mediator;
	}

	public async Task<IQueryable<ObtenirAlbaransCompraFacturablesTabularRes>> LoadDataSourceAsync(string codiSerie,
		int codiProveidor, DateTime dataIni, DateTime dataFi) {
		// No SQL runs in this method. The filter and projection are only composed, and the
		// database is queried when the returned IQueryable is enumerated.
		var ctx = _dbCtxWrapperFactory.Create();
		// The company comes from the session, not the caller, and sits in a local so EF Core sends
		// it as a query parameter.
		int codiEmpresa = _sessioInfoService.GetSessio().CodiEmpresa;
		// Both ends are cut to midnight and the end moves to the next day, giving a half-open
		// range. With dataIni at 10:30 on day 15 and dataFi on day 20, the range runs from 00:00
		// on day 15 up to but excluding 00:00 on day 21, so a note at 18:00 on day 20 is kept.
		DateTime dataIniDia = dataIni.Date, dataFiDiaSeguent = dataFi.Date.AddDays(1);
		// Only notes whose FacturaKeyDoc is null are listed. The projection is awaited first,
		// built with this same ctx, and then composed into the query by Select.
		return ctx.DbCtx.Set<AlbaraCompra>()
			.Where(a => a.CodiEmpresa == codiEmpresa && a.CodiSerie == codiSerie && a.CodiProveidor == codiProveidor
				&& a.Data >= dataIniDia && a.Data < dataFiDiaSeguent && a.FacturaKeyDoc == null)
			.Select(await _albaraCompraTabularProj.GetToDtoDataAsync(ctx));
	}

	/// <summary>
	/// Company, channel and year come from the session; only the series, the selected keys and the
	/// two dates come from the caller. The handler's Result is returned as it is.
	/// </summary>
	public async Task<Result<FacturarAlbaransCompraRes>> FacturarAlbaransAsync(string codiSerie, List<int> keyDocs,
		DateTime dataFacturacio, DateTime dataContable) {
		var sessio = _sessioInfoService.GetSessio();
		return await _mediator.Send(new FacturarAlbaransCompraReq {
			CodiEmpresa = sessio.CodiEmpresa,
			CodiCanal = sessio.CodiCanal,
			CodiSerie = codiSerie,
			CodiExercici = sessio.CodiExercici,
			DataFacturacio = dataFacturacio,
			DataComptable = dataContable,
			KeyDocs = keyDocs,
		});
	}

	/// <summary>
	/// Unlike LoadDataSourceAsync, ToListAsync runs the query at once. There is no ordering, so
	/// rows come in whatever order the database returns them.
	/// </summary>
	public async Task<List<SerieMinimalRes>> SerieCmbDataAsync() {
		int codiEmpresa = _sessioInfoService.GetSessio().CodiEmpresa;
		return await _dbCtxWrapperFactory.Create().DbCtx.Set<Serie>().Where(s => s.CodiEmpresa == codiEmpresa)
			.Select(s => new SerieMinimalRes { CodiEmpresa = s.CodiEmpresa, CodiSerie = s.CodiSerie, NomSerie = s.NomSerie })
			.ToListAsync();
	}

	public async Task<IEnumerable<ProveidorMinimalRes>> ProveidorCmbDataAsync() {
		int codiEmpresa = _sessioInfoService.GetSessio().CodiEmpresa;
		return await _dbCtxWrapperFactory.Create().DbCtx.Set<Proveidor>().Where(p => p.CodiEmpresa == codiEmpresa)
			.Select(p => new ProveidorMinimalRes { CodiEmpresa = p.CodiEmpresa, CodiProveidor = p.CodiProveidor, NomFiscal = p.NomFiscal })
			.ToListAsync();
	}
}
