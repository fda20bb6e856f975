/*
 * Gives the expression that maps a purchase delivery note into an invoicing grid row.
 */
using System.Linq.Expressions;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Domain.Entities;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.FacturesCompra.StdGridPlugin.Data.Projections;

public interface IAlbaraCompraTabularProj : IDisposable
{
    Task<Expression<Func<AlbaraCompra, ObtenirAlbaransCompraFacturablesTabularRes>>> GetToDtoDataAsync(IDbCtxWrapper ctx);
}
