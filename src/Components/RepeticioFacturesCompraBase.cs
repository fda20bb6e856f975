/*
 * Page component base for reprinting purchase invoices. It re-renders on the controller's
 * OnStateChanged and builds the report for the invoices that the controller collected in
 * SelFacturaKeyDocs. When the print option is chosen, the same report is also sent to the default
 * printer before it is returned. The subscription made in OnInitializedAsync is removed in
 * Dispose.
 */
using Microsoft.AspNetCore.Components;

using MyApp.FacturesCompra.StdGridPlugin.Controllers;
using MyApp.CommonPlugin;
using MyApp.ReportPlugin.Abstractions;

using DevExpress.XtraReports.UI;

using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using MyApp.Common.Enums;

namespace MyApp.FacturesCompra.StdGridPlugin.Components
{
    public class RepeticioFacturesCompraBase : ComponentBase, IDisposable
    {
        // Controller Albarans Compra
        [Inject] public IRepeticioFacturesCompraController Controller { get; set; }

        // Factory report Albara de Compra
        [Inject] public GenericPluginProvider<IFacturaCompraReportPlugin> FacturaCompraReportPluginProvider { get; set; }
        private IFacturaCompraReportPlugin _facturaCompraReportPlugin { get; set; }

        private bool _disposed = false;

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            if (Controller != null)
            {
                Controller.OnStateChanged += StateHasChanged;
            }

            // The first registered report plugin is used; with none, GetReportAsync returns an
            // empty report.
            if (FacturaCompraReportPluginProvider != null && FacturaCompraReportPluginProvider.GetPlugins().Any())
            {
                _facturaCompraReportPlugin = FacturaCompraReportPluginProvider.GetPlugins().First();
            }

        }


        public async Task<XtraReport> GetReportAsync()
        {
            if (_facturaCompraReportPlugin == null || Controller == null) return new XtraReport();

            // The codes were collected in OnAcceptRepetirAsync just before the report popup
            // opened.
            var report = await _facturaCompraReportPlugin.ObtenirFacturesReportAsync(Controller.SelFacturaKeyDocs);

            // Si s'ha seleccionat directament l'opció d'impressió, s'imprimeix a la impressora per defecte
            if (Controller.OpcioImpresioSel == TipusImpresioEnum.Impresio)
            {
                // A new PrinterSettings names the system default printer, so printing goes to that
                // printer on the machine running this code.
                System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();
                await report.PrintAsync(printerSettings.PrinterName, new CancellationTokenSource().Token);
            }

            // The report is returned in both cases, so the popup still shows it after printing.
            return report;
        }


        ~RepeticioFacturesCompraBase()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Only an explicit Dispose unsubscribes; the finalizer path leaves the event
                // alone.
                if (disposing)
                {
                    if (Controller != null)
                    {
                        Controller.OnStateChanged -= StateHasChanged;
                    }
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
