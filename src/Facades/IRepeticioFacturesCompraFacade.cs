/*
 * Gives the invoice repetition view queries for invoices by series, year and number range, plus
 * its dropdown lists.
 */
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Features.ExerciciFeatures.Projections;


namespace MyApp.FacturesCompra.StdGridPlugin.Facades;
public interface IRepeticioFacturesCompraFacade {
	/// <summary>
	/// facturaIni and facturaFi give the range of invoice numbers to list.
	/// </summary>
	Task<IQueryable<ObtenirRepeticioFacturesTabularRes>> LoadDataSourceAsync(string codiSerie, int codiExercici, int facturaIni, int facturaFi);

	Task<List<SerieMinimalRes>> SerieCmbDataAsync();

	Task<List<ExerciciMinimalRes>> ExerciciCmbDataAsync();
}
