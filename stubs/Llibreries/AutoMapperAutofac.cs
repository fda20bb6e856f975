// Stand-in for AutoMapper.Contrib.Autofac.DependencyInjection: registers AutoMapper 14.0.0 with the
// profiles of the given assembly in Autofac.
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using System.Reflection;

namespace AutoMapper.Contrib.Autofac.DependencyInjection
{
    public static class ContainerBuilderExtensions
    {
        public static ContainerBuilder RegisterAutoMapper(this ContainerBuilder builder, Assembly assembly, bool propertiesAutowired)
        {
            var services = new ServiceCollection();
            services.AddAutoMapper(_ => { }, assembly);
            builder.Populate(services);
            return builder;
        }
    }
}
