// Stand-in for the DevExpress types the plug-in uses outside its components: the instant-feedback
// data source and its row proxy, the grid and form-layout contracts, and the report class, whose
// PrintAsync writes the printed rows into a spool folder for the printer (PRINT_SPOOL setting).
using System.Collections;
using Microsoft.AspNetCore.Components;

namespace DevExpress.Data.Linq
{
    public class GetQueryableEventArgs
    {
        public string? KeyExpression { get; set; }
        public IQueryable? QueryableSource { get; set; }
    }

    public class EntityInstantFeedbackSource(Action<GetQueryableEventArgs> getQueryable) : IDisposable
    {
        private Action<GetQueryableEventArgs>? _getQueryable = getQueryable;

        /// <summary>Asks the handler for the query and its key, as the grid does on loading.</summary>
        public GetQueryableEventArgs GetQueryable()
        {
            ObjectDisposedException.ThrowIf(_getQueryable == null, this);
            var args = new GetQueryableEventArgs();
            _getQueryable(args);
            return args;
        }

        /// <summary>Releases the handler and the query it holds.</summary>
        public void Dispose() => _getQueryable = null;
    }
}

namespace DevExpress.Data.Async.Helpers
{
    /// <summary>How the instant-feedback grid hands out each of its rows.</summary>
    public class ReadonlyThreadSafeProxyForObjectFromAnotherThread(object originalRow)
    {
        public object OriginalRow { get; } = originalRow;
    }
}

namespace DevExpress.Blazor
{
    public interface IGrid { }

    public interface IFormLayoutGroupInfo { }

    public enum CaptionPosition { Horizontal, Vertical }

    public enum GridColumnSortOrder { None, Ascending, Descending }

    /// <summary>A column component that hands itself to the grid or combo that cascades this.</summary>
    public abstract class DxColumnBase : ComponentBase
    {
        [CascadingParameter] public Action<DxColumnBase>? AfegeixColumna { get; set; }
        [Parameter] public string? FieldName { get; set; }
        [Parameter] public string? Caption { get; set; }
        [Parameter] public string? Width { get; set; }

        protected override void OnInitialized() => AfegeixColumna?.Invoke(this);

        public object? Valor(object fila) => FieldName == null ? null : fila.GetType().GetProperty(FieldName)?.GetValue(fila);
    }

    public class DxListEditorColumn : DxColumnBase { }

    public class DxGridSelectionColumn : DxColumnBase { }

    public class DxGridDataColumn : DxColumnBase
    {
        [Parameter] public int SortIndex { get; set; } = -1;
        [Parameter] public GridColumnSortOrder SortOrder { get; set; }
    }
}

namespace DevExpress.XtraReports.UI
{
    public class XtraReport
    {
        /// <summary>The report's rows.</summary>
        public object? DataSource { get; set; }

        internal IEnumerable<string> Linies() => (DataSource as IEnumerable)?.Cast<object>()
            .Select(fila => string.Join(" | ", fila.GetType().GetProperties().Select(p => p.GetValue(fila) switch
            {
                DateTime data => data.ToString("dd/MM/yyyy"),
                var valor => valor?.ToString(),
            }))) ?? [];

        public async Task PrintAsync(string printerName, CancellationToken cancellationToken)
        {
            var cua = Path.Combine(Environment.GetEnvironmentVariable("PRINT_SPOOL") ?? Path.Combine(Path.GetTempPath(), "myapp-spool"), printerName);
            Directory.CreateDirectory(cua);
            await File.WriteAllLinesAsync(Path.Combine(cua, $"{DateTime.Now:yyyyMMddHHmmssfff}-{Guid.NewGuid():N}.txt"), Linies(), cancellationToken);
        }
    }
}
