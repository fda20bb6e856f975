/*
 * Builds the expression that maps a purchase delivery note into one invoiceable grid row, reading
 * the supplier's fiscal name and the currency's decimals through navigation properties. The
 * expression is handed back inside a task, so callers await it before applying it to a query.
 */
using System.Threading.Tasks;
using MyApp.Domain.Entities;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;

namespace MyApp.FacturesCompra.StdGridPlugin.Data.Projections;
public class AlbaraCompraTabularProj : IAlbaraCompraTabularProj
{
    public async Task<Expression<Func<AlbaraCompra, ObtenirAlbaransCompraFacturablesTabularRes>>>
        GetToDtoDataAsync(IDbCtxWrapper ctx)
    {
        // The await completes at once, so the expression comes back without any real asynchronous
        // work.
        await Task.CompletedTask;
        return res => new ObtenirAlbaransCompraFacturablesTabularRes()
        {
            Id = res.Id,
            KeyDoc = res.KeyDoc,
            CodiAlbara = res.CodiAlbara,
            Data = res.Data,
            Estat = res.Estat,
            CodiProveidor = res.CodiProveidor,
            NomFiscal = res.Proveidor.NomFiscal,

            CodiMagatzem = res.CodiMagatzem,
            Referencia = res.Referencia,

            ImportTotal = res.TotalAmbDivisa,
            ImportTotalAmbMask = res.TotalAmbDivisa.ToString(string.Format("N0{0}", res.Moneda.DecimalImport)),
            CodiMoneda = res.CodiMoneda,
        };
    }
    public void Dispose()
    {
    }
}
