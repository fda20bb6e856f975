/*
 * Autofac module that wires the plug-in into the host container. Plug-in providers and the list
 * model are singletons, while the request validator and both invoicing controllers are created per
 * dependency. Facade types, AutoMapper profiles, a database-context module and MediatR handlers
 * are all scanned from this assembly. Loading it also maps each menu href to its screen in
 * PluginComponent.Dicc.
 */
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using FluentValidation;
using MediatR.Extensions.Autofac.DependencyInjection;
using MediatR.Extensions.Autofac.DependencyInjection.Builder;
using MyApp.CommonPlugin;
using MyApp.CompositionRoot.DependencyInjection;
using MyApp.Facade.UI.Infrastructure.DependencyInjection;
using MyApp.FacturesCompra.StdGridPlugin.Controllers;
using MyApp.FacturesCompra.StdGridPlugin.Data.Requests;
using MyApp.FacturesCompra.StdGridPlugin.Validators;
using MyApp.FormPlugin.Abstractions;
using MyApp.HtmlFragmentPlugin.Abstractions;
using System.Reflection;
using MyAppExt.Db.Contexts;

namespace MyApp.FacturesCompra.StdGridPlugin
{
    public sealed class PluginModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // One shared provider per plug-in interface, so every consumer sees the same set.
            builder.RegisterType<GenericPluginProvider<IHtmlFragmentPlugin>>().SingleInstance();
            builder.RegisterType<GenericPluginProvider<IFormPlugin>>().SingleInstance();

            builder.RegisterType<HotReloadPluginProvider<IHtmlFragmentPlugin>>().SingleInstance();
            // The model subscribes to the singleton provider's PluginsChanged in its constructor,
            // so keeping it a singleton means the handler is attached only once.
            builder.RegisterType<PluginListModel<IHtmlFragmentPlugin>>().SingleInstance();

            //VALIDACIONS
            builder.RegisterType<FacturarAlbaransCompraReqValidator>()
                .As<IValidator<FacturarAlbaransCompraReq>>().InstancePerDependency();


            //PANTALLES: el host obre el component de cada href del menú
            PluginComponent.Dicc["emisiofactures"] = typeof(EmisioFacturesCompra);
            PluginComponent.Dicc["repeticiofactures"] = typeof(RepeticioFacturesCompra);

            //CONTROLADOR
            builder.RegisterType<EmisioFacturesCompraController>()
                .As<IEmisioFacturesCompraController>().InstancePerDependency();
            builder.RegisterType<RepeticioFacturesCompraController>()
                .As<IRepeticioFacturesCompraController>().InstancePerDependency();

            //FACADE
            builder.AddFacade(ThisAssembly, ThisAssembly);//Així es registra l'assemblea del plugin

            //AUTOMAPPER - valoritzo registrar-lo aquí o que ho faci el propi plugin
            builder.RegisterAutoMapper(ThisAssembly, false);

            // Registers the database module for ExtendedAppDbContext, passing this assembly as
            // both of its assembly arguments, as AddFacade does above.
            builder.RegisterModule(new DotnetsvcsModule<ExtendedAppDbContext>(ThisAssembly, ThisAssembly));


            //MEDIATR
            var mediatRConfiguration =
                MediatRConfigurationBuilder
                    .Create(new[] { ThisAssembly })
                    .WithAllOpenGenericHandlerTypesRegistered()
                    .Build();
            // Handlers, open generic ones included, are discovered only in this assembly.
            builder.RegisterMediatR(mediatRConfiguration);
        }
    }
}
