/*
 * Builds the expression that turns a purchase invoice into a repeatable-invoice grid row, with the
 * total formatted using its currency's decimal places. The row carries KeyDoc but no Id.
 */
using System.Threading.Tasks;
using MyApp.Domain.Entities;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;

namespace MyApp.FacturesCompra.StdGridPlugin.Data.Projections;
public class FacturaCompraTabularProj : IFacturaCompraTabularProj
{
    public async Task<Expression<Func<FacturaCompra, ObtenirRepeticioFacturesTabularRes>>>
        GetToDtoDataAsync(IDbCtxWrapper ctx)
    {
        await Task.CompletedTask;
        return res => new ObtenirRepeticioFacturesTabularRes()
        {
            KeyDoc = res.KeyDoc,
            CodiFactura = res.CodiFactura,
            Data = res.Data,
            Estat = res.Estat,
            CodiProveidor = res.CodiProveidor,
            NomFiscal = res.Proveidor.NomFiscal,

            ImportTotal = res.TotalAmbDivisa,
            ImportTotalAmbMask = res.TotalAmbDivisa.ToString(string.Format("N0{0}", res.Moneda.DecimalImport)),
            CodiMoneda = res.CodiMoneda,
        };
    }
    public void Dispose()
    {
    }
}
