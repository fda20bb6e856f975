/*
 * Loads the session company's purchase invoices by series, year and number range, and fills the
 * series and year lists. The context comes from the scope, so the query handed back stays usable
 * while the grid reads it.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Domain.Entities;
using MyApp.FacturesCompra.StdGridPlugin.Data.Projections;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.FacturesCompra.StdGridPlugin.Facades;

public class RepeticioFacturesCompraFacade : IRepeticioFacturesCompraFacade {
	private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
	private readonly IFacturaCompraTabularProj _facturaCompraTabularProj;
	/// <summary>
	/// Only SerieCmbDataAsync uses this, so both screens list series the same way, filtered by the
	/// session company.
	/// </summary>
	private readonly IEmisioFacturesCompraFacade _emisioFacturesCompraFacade;
	private readonly ISessioInfoService _sessioInfoService;

	public RepeticioFacturesCompraFacade(IDbCtxWrapperFactory dbCtxWrapperFactory, IFacturaCompraTabularProj facturaCompraTabularProj,
		IEmisioFacturesCompraFacade emisioFacturesCompraFacade, ISessioInfoService sessioInfoService) {
		_dbCtxWrapperFactory = dbCtxWrapperFactory;
		_facturaCompraTabularProj = facturaCompraTabularProj;
		_emisioFacturesCompraFacade = emisioFacturesCompraFacade;
		_sessioInfoService = sessioInfoService;
	}

	/// <summary>
	/// Both number bounds are inclusive: facturaIni 1 and facturaFi 3 return invoices 1, 2 and 3 of
	/// that series and year. If facturaIni is greater than facturaFi, nothing matches. No date
	/// filter applies here.
	/// </summary>
	public async Task<IQueryable<ObtenirRepeticioFacturesTabularRes>> LoadDataSourceAsync(string codiSerie, int codiExercici, int facturaIni, int facturaFi) {
		// The query is only composed and returned; it runs when the grid enumerates it.
		var ctx = _dbCtxWrapperFactory.Create();
		int codiEmpresa = _sessioInfoService.GetSessio().CodiEmpresa;
		// The projection expression is fetched with the same ctx and passed to Select, so the
		// mapping to grid rows becomes part of the database query.
		return ctx.DbCtx.Set<FacturaCompra>()
			.Where(f => f.CodiEmpresa == codiEmpresa && f.CodiSerie == codiSerie && f.CodiExercici == codiExercici
				&& f.CodiFactura >= facturaIni && f.CodiFactura <= facturaFi)
			.Select(await _facturaCompraTabularProj.GetToDtoDataAsync(ctx));
	}

	/// <summary>
	/// The same series list as the invoicing screen's.
	/// </summary>
	public Task<List<SerieMinimalRes>> SerieCmbDataAsync() => _emisioFacturesCompraFacade.SerieCmbDataAsync();

	/// <summary>
	/// Years come newest first, for example 2026 before 2025, so the latest year heads the list.
	/// </summary>
	public async Task<List<ExerciciMinimalRes>> ExerciciCmbDataAsync() {
		int codiEmpresa = _sessioInfoService.GetSessio().CodiEmpresa;
		return await _dbCtxWrapperFactory.Create().DbCtx.Set<Exercici>().Where(e => e.CodiEmpresa == codiEmpresa)
			.OrderByDescending(e => e.CodiExercici)
			.Select(e => new ExerciciMinimalRes { CodiEmpresa = e.CodiEmpresa, CodiExercici = e.CodiExercici, NomExercici = e.NomExercici })
			.ToListAsync();
	}
}
