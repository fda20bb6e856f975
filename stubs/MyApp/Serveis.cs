// Stand-in for the ERP host's services that the plug-in receives (session, primary keys, toasts,
// the invoicing service, the result messages and the invoice report plug-in), and for the host's
// registrations of them, which the host example and the tests both call.
using Autofac;
using DevExpress.XtraReports.UI;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using MyApp.Application.Features.AlbaraCompraFeatures.Services;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Application.Infrastructure.Services;
using MyApp.Common.Data.Models;
using MyApp.Common.Services;
using MyApp.CommonPlugin;
using MyApp.Domain.Entities;
using MyApp.NavigationPlugin.Abstractions;
using MyApp.ReportPlugin.Abstractions;
using MyAppExt.Db.Contexts;

namespace MyApp.Application.Infrastructure
{
    public static class DbMessages
    {
        public static class DbResultsMap
        {
            public const int PeticioRebutjada = -1;
            public const int AlbaransNoPendents = -2;

            /// <summary>The message key of a result code: above 0 is a success.</summary>
            public static string GetDbMessageMap(int code) => code switch
            {
                > 0 => "Albarans facturats correctament",
                PeticioRebutjada => "Petició no vàlida: cal seleccionar almenys un albarà",
                AlbaransNoPendents => "Algun albarà ja no està pendent de facturar",
                _ => "Error en facturar els albarans",
            };
        }
    }
}

namespace MyApp.Host.Serveis
{
    using MyApp.Application.Infrastructure;

    public class SessioInfoService(IConfiguration config) : ISessioInfoService
    {
        public SessioDto GetSessio() => config.GetSection("Sessio").Get<SessioDto>() ?? new SessioDto();
    }

    public class EntityPkeysSvc(ExtendedAppDbContext ctx) : IEntityPkeysSvc
    {
        public IReadOnlyList<string> GetEntityPkeys(string entityName) =>
            ctx.Model.GetEntityTypes().Single(e => e.ClrType.Name == entityName)
                .FindPrimaryKey()!.Properties.Select(p => p.Name).ToList();
    }

    /// <summary>Keeps the toasts shown, for the host's layout to display.</summary>
    public class AdsToastService : IAdsToastService
    {
        public List<(string? Missatge, AdsToastLevel Nivell)> Toasts { get; } = new();
        public event Action? Canviat;

        public void ShowToast(string? message, AdsToastLevel level)
        {
            Toasts.Add((message, level));
            Canviat?.Invoke();
        }
    }

    /// <summary>Works on the scope's context, so its writes join the handler's transaction.</summary>
    public class FacturarAlbaransCompraSvc(ExtendedAppDbContext ctx) : IFacturarAlbaransCompraSvc
    {
        public async Task<int> DoAsync(int codiEmpresa, int codiCanal, string codiSerie, int codiExercici,
            DateTime dataFacturacio, DateTime dataComptable, List<int> keyDocs, CancellationToken cancellationToken)
        {
            var albarans = await ctx.AlbaransCompra
                .Where(a => a.CodiEmpresa == codiEmpresa && keyDocs.Contains(a.KeyDoc) && a.FacturaKeyDoc == null)
                .ToListAsync(cancellationToken);
            if (albarans.Count != keyDocs.Distinct().Count()) return DbMessages.DbResultsMap.AlbaransNoPendents;

            int codiFactura = await ctx.FacturesCompra
                .Where(f => f.CodiEmpresa == codiEmpresa && f.CodiSerie == codiSerie && f.CodiExercici == codiExercici)
                .MaxAsync(f => (int?)f.CodiFactura, cancellationToken) ?? 0;
            var factures = albarans.GroupBy(a => a.CodiProveidor).Select(grup => (Albarans: grup.ToList(), Factura: new FacturaCompra
            {
                CodiEmpresa = codiEmpresa, CodiSerie = codiSerie, CodiExercici = codiExercici, CodiFactura = ++codiFactura,
                Data = dataFacturacio, DataComptable = dataComptable, CodiProveidor = grup.Key,
                TotalAmbDivisa = grup.Sum(a => a.TotalAmbDivisa), CodiMoneda = grup.First().CodiMoneda,
            })).ToList();
            ctx.FacturesCompra.AddRange(factures.Select(f => f.Factura));
            await ctx.SaveChangesAsync(cancellationToken);

            foreach (var (albaransFactura, factura) in factures)
                albaransFactura.ForEach(a => { a.FacturaKeyDoc = factura.KeyDoc; a.Estat = "Facturat"; });
            await ctx.SaveChangesAsync(cancellationToken);
            return factures.Count;
        }
    }

    public record LiniaFactura(int CodiFactura, DateTime Data, string Proveidor, decimal Total, string Moneda);

    public class FacturaCompraReportPlugin(ExtendedAppDbContext ctx) : IFacturaCompraReportPlugin
    {
        public Task<XtraReport> ObtenirFacturesReportAsync(List<int> keyDocs) =>
            CreaReportAsync(ctx.FacturesCompra.Where(f => keyDocs.Contains(f.KeyDoc)));

        public Task<XtraReport> ObtenirAlbaransFacturesReportAsync(List<int> keyDocsAlbarans) =>
            CreaReportAsync(ctx.FacturesCompra.Where(f => ctx.AlbaransCompra
                .Any(a => keyDocsAlbarans.Contains(a.KeyDoc) && a.FacturaKeyDoc == f.KeyDoc)));

        private static async Task<XtraReport> CreaReportAsync(IQueryable<FacturaCompra> factures) => new()
        {
            DataSource = await factures.OrderBy(f => f.CodiFactura)
                .Select(f => new LiniaFactura(f.CodiFactura, f.Data, f.Proveidor.NomFiscal, f.TotalAmbDivisa, f.CodiMoneda))
                .ToListAsync(),
        };
    }

    public static class HostRegistres
    {
        /// <summary>The host's framework services: logging, localization, settings and the database.</summary>
        public static IServiceCollection AfegeixServeisHost(this IServiceCollection services, IConfiguration config)
        {
            services.TryAddSingleton(config);
            services.AddLogging();
            services.AddLocalization();
            services.AddDbContext<ExtendedAppDbContext>(o => o.UseSqlite(config.GetConnectionString("Db")));
            return services;
        }

        /// <summary>
        /// The host's services that a plug-in receives, beside the plug-in's own module, and the
        /// plug-in assembly's menu entries.
        /// </summary>
        public static ContainerBuilder RegistraHost(this ContainerBuilder builder, System.Reflection.Assembly plugin)
        {
            builder.RegisterAssemblyTypes(plugin).AssignableTo<INavigationPlugin>().As<INavigationPlugin>().SingleInstance();
            builder.RegisterGeneric(typeof(GenericPluginProvider<>)).InstancePerLifetimeScope();
            builder.RegisterType<SessioInfoService>().As<ISessioInfoService>().SingleInstance();
            builder.RegisterType<EntityPkeysSvc>().As<IEntityPkeysSvc>().InstancePerLifetimeScope();
            builder.RegisterType<AdsToastService>().AsSelf().As<IAdsToastService>().InstancePerLifetimeScope();
            builder.RegisterType<FacturarAlbaransCompraSvc>().As<IFacturarAlbaransCompraSvc>().InstancePerLifetimeScope();
            builder.RegisterType<FacturaCompraReportPlugin>().As<IFacturaCompraReportPlugin>().InstancePerLifetimeScope();
            return builder;
        }
    }
}
