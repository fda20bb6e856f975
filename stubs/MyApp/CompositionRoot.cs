// Stand-in for the ERP host's composition helpers that a plug-in module calls: the database module
// (data-context factory and projection classes) and the facade registration.
using System.Reflection;
using Autofac;
using Dotnetsvcs.DbCtx.Abstractions;
using Microsoft.EntityFrameworkCore;

namespace MyApp.CompositionRoot.DependencyInjection
{
    public class DotnetsvcsModule<TContext>(Assembly assembly, Assembly projectionsAssembly) : Autofac.Module where TContext : DbContext
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<DbCtxWrapperFactory<TContext>>().As<IDbCtxWrapperFactory>().InstancePerLifetimeScope();
            builder.RegisterAssemblyTypes(new[] { assembly, projectionsAssembly }.Distinct().ToArray())
                .Where(t => t.Name.EndsWith("Proj")).AsImplementedInterfaces().InstancePerDependency();
        }
    }
}

namespace MyApp.Facade.UI.Infrastructure.DependencyInjection
{
    public static class FacadeRegistrationExtensions
    {
        /// <summary>Registers the facade classes as their interfaces, one per scope.</summary>
        public static void AddFacade(this ContainerBuilder builder, Assembly assembly, Assembly facadesAssembly) =>
            builder.RegisterAssemblyTypes(new[] { assembly, facadesAssembly }.Distinct().ToArray())
                .Where(t => t.Name.EndsWith("Facade")).AsImplementedInterfaces().InstancePerLifetimeScope();
    }
}
