/*
 * Base of the invoicing request handlers. ExecuteHandlerAsync opens a context through the factory,
 * begins a transaction at the given isolation level and runs the handler's main delegate in it; it
 * commits when the delegate's Result succeeded and rolls back otherwise. An exception is logged and
 * answered with a failed response. The responses take their message from GetTranslation.
 */
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using MyApp.Common.Wrapper;

namespace MyApp.FacturesCompra.StdGridPlugin.Infrastructure;

public abstract class FacturarReqHandlerBase<TEntity, TReq, TRes> where TEntity : class
{
	private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;

	protected FacturarReqHandlerBase(IDbCtxWrapperFactory dbCtxWrapperFactory) {
		_dbCtxWrapperFactory = dbCtxWrapperFactory ?? throw new ArgumentNullException("DbCtxWrapperFactory not injected!");
	}

	protected Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TRes>>> MainHandleDelegate { get; set; }

	/// <summary>
	/// The handler's name, written with the errors it logs.
	/// </summary>
	protected string MethodInvoker { get; set; }

	/// <summary>
	/// The invoicing service's integer result, or the code last given to FailedResponseAsync.
	/// </summary>
	protected int DbIResult { get; set; }

	protected async Task<Result<TRes>> ExecuteHandlerAsync(TReq req, IsolationLevel isolationLevel,
		Func<TReq, IDbCtxWrapper, ITxWrapper, CancellationToken, Task<Result<TRes>>> handler, CancellationToken cancellationToken) {
		try {
			using var ctx = _dbCtxWrapperFactory.Create();
			using var tx = await ctx.BeginTransactionAsync(isolationLevel, cancellationToken);
			var result = await handler(req, ctx, tx, cancellationToken);
			if (result.Succeeded) await tx.CommitAsync(cancellationToken);
			else await tx.RollbackAsync(cancellationToken);
			return result;
		}
		catch (Exception ex) {
			LogError(ex, $"{MethodInvoker}: {ex.Message}");
			return await FailedResponseAsync(0);
		}
	}

	/// <summary>
	/// A code above 0 is a success.
	/// </summary>
	protected bool IsDbSuccess(int dbResult) => dbResult > 0;

	protected async Task<Result<TRes>> SuccedResponseAsync() {
		var message = GetTranslation(DbIResult);
		return await Result<TRes>.SuccessAsync(CreateSuccedResponse(message), message);
	}

	protected async Task<Result<TRes>> FailedResponseAsync(int dbResult) {
		DbIResult = dbResult;
		var message = GetTranslation(dbResult);
		return await Result<TRes>.FailAsync(CreateFailedResponse(message), message);
	}

	public abstract TRes CreateSuccedResponse(string message);

	public abstract TRes CreateFailedResponse(string message);

	public abstract string GetTranslation(int dbResult);

	public abstract void LogError(Exception ex, string message);
}
