// Stand-in for the ERP host's shared types (MyApp.*) that the plug-in uses: results, enums, DTOs,
// session and plug-in contracts. Only the members the plug-in calls.
using System.Collections.ObjectModel;
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using DevExpress.XtraReports.UI;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Common.Wrapper;

namespace MyApp.Common.Wrapper
{
    public class Result<T>
    {
        public bool Succeeded { get; set; }
        public List<string> Messages { get; set; } = new();
        public T? Data { get; set; }

        public static Task<Result<T>> SuccessAsync(T data, string? message) => Task.FromResult(Crea(true, data, message));
        public static Task<Result<T>> FailAsync(T data, string? message) => Task.FromResult(Crea(false, data, message));

        private static Result<T> Crea(bool succeeded, T data, string? message) =>
            new() { Succeeded = succeeded, Data = data, Messages = message == null ? new() : new() { message } };
    }
}

namespace MyApp.Common.Enums
{
    public enum TipusImpresioEnum { Previsualitzacio, Impresio }
}

namespace MyApp.Common.Extensions
{
    public class ObservableRangeCollection<T> : ObservableCollection<T> { }
}

namespace MyApp.Common.Data.Models
{
    public enum AdsToastLevel { Success, Error }

    public class ResultToastModel(Result<int> result)
    {
        public string? ResultDescription { get; } = result.Messages.FirstOrDefault();
        public AdsToastLevel AdsToastLevel { get; } = result.Succeeded ? AdsToastLevel.Success : AdsToastLevel.Error;
    }
}

namespace MyApp.Common.Services
{
    public interface IAdsToastService
    {
        void ShowToast(string? message, MyApp.Common.Data.Models.AdsToastLevel level);
    }
}

namespace MyApp.Application.Abstractions.Dtos
{
    public interface IDtoData { }
}

namespace MyApp.Application.Features.SerieFeatures.Projections
{
    public class SerieMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public string CodiSerie { get; set; } = "";
        public string? NomSerie { get; set; }
    }
}

namespace MyApp.Application.Features.ProveidorFeatures.Projections
{
    public class ProveidorMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public int CodiProveidor { get; set; }
        public string? NomFiscal { get; set; }
    }
}

namespace MyApp.Application.Features.ExerciciFeatures.Projections
{
    public class ExerciciMinimalRes
    {
        public int CodiEmpresa { get; set; }
        public int CodiExercici { get; set; }
        public string? NomExercici { get; set; }
    }
}

namespace MyApp.Application.Features.SessioFeatures.Projections
{
    public class SessioDto
    {
        public int CodiEmpresa { get; set; }
        public int CodiCanal { get; set; }
        public string CodiSerie { get; set; } = "";
        public int CodiExercici { get; set; }
    }
}

namespace MyApp.Application.Infrastructure.Auth
{
    public interface ISessioInfoService
    {
        SessioDto GetSessio();
    }
}

namespace MyApp.Application.Infrastructure.Services
{
    public interface IEntityPkeysSvc
    {
        IReadOnlyList<string> GetEntityPkeys(string entityName);
    }
}

namespace MyApp.Application.Features.AlbaraCompraFeatures.Services
{
    public interface IFacturarAlbaransCompraSvc
    {
        Task<int> DoAsync(int codiEmpresa, int codiCanal, string codiSerie, int codiExercici,
            DateTime dataFacturacio, DateTime dataComptable, List<int> keyDocs, CancellationToken cancellationToken);
    }
}

namespace MyApp.BlazorServer.Abstractions.ViewControllers
{
    public interface IBaseGridController : IDisposable
    {
        event Action? OnStateChanged;
        bool IsLoadingGrid { get; set; }
        EntityInstantFeedbackSource? DataSource { get; set; }
        IReadOnlyList<string>? KeyFieldNames { get; set; }
        IGrid? GridRef { get; set; }
        string BuscarTrad(string trad);
        Task InitGridAsync();
    }
}

namespace MyApp.NavigationPlugin.Abstractions
{
    public record NavigationItem(string GroupKey, int Weight, string EtiquetaOpcio, string Href, string IconCss);

    public interface INavigationPlugin
    {
        Task<IReadOnlyList<NavigationItem>> GetNavigationItemsAsync();
    }
}

namespace MyApp.HtmlFragmentPlugin.Abstractions
{
    public interface IHtmlFragmentPlugin { }
}

namespace MyApp.FormPlugin.Abstractions
{
    public interface IFormPlugin { }
}

namespace MyApp.ReportPlugin.Abstractions
{
    public interface IFacturaCompraReportPlugin
    {
        Task<XtraReport> ObtenirFacturesReportAsync(List<int> keyDocs);
        Task<XtraReport> ObtenirAlbaransFacturesReportAsync(List<int> keyDocsAlbarans);
    }
}

namespace MyApp.CommonPlugin
{
    /// <summary>The plug-ins of T that the container holds.</summary>
    public class GenericPluginProvider<T>(IEnumerable<T> plugins)
    {
        private readonly IReadOnlyList<T> _plugins = plugins.ToList();

        public IReadOnlyList<T> GetPlugins() => _plugins;
    }
}
