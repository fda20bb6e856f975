// Stand-in for the Dotnetsvcs data-context library: a wrapper over the EF Core context of the
// caller's scope, a factory that hands it out, and a wrapper over its transactions.
using System.Data;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;

namespace Dotnetsvcs.DbCtx.Abstractions
{
    public interface IDbCtxWrapper : IDisposable
    {
        DbContext DbCtx { get; }
        Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken);
    }

    public interface IDbCtxWrapperFactory
    {
        IDbCtxWrapper Create();
    }

    /// <summary>Wraps the context of the scope; the scope, not the wrapper, disposes it.</summary>
    public class DbCtxWrapperFactory<TContext>(TContext context) : IDbCtxWrapperFactory where TContext : DbContext
    {
        public IDbCtxWrapper Create() => new DbCtxWrapper(context);

        private sealed class DbCtxWrapper(DbContext context) : IDbCtxWrapper
        {
            public DbContext DbCtx => context;

            public async Task<ITxWrapper> BeginTransactionAsync(IsolationLevel isolationLevel, CancellationToken cancellationToken) =>
                new TxWrapper(await context.Database.BeginTransactionAsync(isolationLevel, cancellationToken));

            public void Dispose() { }
        }

        private sealed class TxWrapper(IDbContextTransaction tx) : ITxWrapper
        {
            public Task CommitAsync(CancellationToken cancellationToken) => tx.CommitAsync(cancellationToken);
            public Task RollbackAsync(CancellationToken cancellationToken) => tx.RollbackAsync(cancellationToken);
            public void Dispose() => tx.Dispose();
        }
    }
}

namespace Dotnetsvcs.DbCtx.Abstractions.Transactions
{
    public interface ITxWrapper : IDisposable
    {
        Task CommitAsync(CancellationToken cancellationToken);
        Task RollbackAsync(CancellationToken cancellationToken);
    }
}
