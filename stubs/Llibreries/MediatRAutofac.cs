// Stand-in for MediatR.Extensions.Autofac.DependencyInjection: registers MediatR 12.5.0 (IMediator
// and the request handlers of the given assemblies, internal ones included) in Autofac.
using Autofac;
using Autofac.Extensions.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace MediatR.Extensions.Autofac.DependencyInjection.Builder
{
    public class MediatRConfiguration(Assembly[] assemblies)
    {
        public Assembly[] Assemblies { get; } = assemblies;
    }

    public class MediatRConfigurationBuilder
    {
        private readonly Assembly[] _assemblies;

        private MediatRConfigurationBuilder(Assembly[] assemblies) => _assemblies = assemblies;

        public static MediatRConfigurationBuilder Create(Assembly[] assemblies) => new(assemblies);

        /// <summary>MediatR's own scan already registers open generic handlers.</summary>
        public MediatRConfigurationBuilder WithAllOpenGenericHandlerTypesRegistered() => this;

        public MediatRConfiguration Build() => new(_assemblies);
    }
}

namespace MediatR.Extensions.Autofac.DependencyInjection
{
    public static class ContainerBuilderExtensions
    {
        public static ContainerBuilder RegisterMediatR(this ContainerBuilder builder, MediatRConfiguration configuration)
        {
            var services = new ServiceCollection();
            // Unlike the library, which registers through Autofac directly, this stub runs
            // MediatR's AddMediatR scan and copies the result into Autofac with Populate, under
            // MediatR's default lifetimes.
            services.AddMediatR(cfg => cfg.RegisterServicesFromAssemblies(configuration.Assemblies));
            builder.Populate(services);
            return builder;
        }
    }
}
