/*
 * Gives the invoicing view one entry point for loading delivery notes that can be invoiced,
 * running the invoicing and filling the series and supplier lists.
 */
using MyApp.Common.Wrapper;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;


namespace MyApp.FacturesCompra.StdGridPlugin.Facades;

public interface IEmisioFacturesCompraFacade {
	/// <summary>
	/// Returns a query, so the grid can still shape it before it runs.
	/// </summary>
	Task<IQueryable<ObtenirAlbaransCompraFacturablesTabularRes>> LoadDataSourceAsync(string codiSerie,
		int codiProveidor, DateTime dataIni, DateTime dataFi);

	/// <summary>
	/// Returns the invoicing result, holding a code and a translated message.
	/// </summary>
	Task<Result<FacturarAlbaransCompraRes>> FacturarAlbaransAsync(string codiSerie, List<int> keyDocs,
		DateTime dataFacturacio, DateTime dataContable);

	Task<List<SerieMinimalRes>> SerieCmbDataAsync();

	Task<IEnumerable<ProveidorMinimalRes>> ProveidorCmbDataAsync();
}
