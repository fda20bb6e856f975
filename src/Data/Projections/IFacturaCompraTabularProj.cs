/*
 * Gives the expression that maps a purchase invoice into an invoice repetition grid row.
 */
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Domain.Entities;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.FacturesCompra.StdGridPlugin.Data.Projections;

public interface IFacturaCompraTabularProj : IDisposable
{
    Task<Expression<Func<FacturaCompra, ObtenirRepeticioFacturesTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}
