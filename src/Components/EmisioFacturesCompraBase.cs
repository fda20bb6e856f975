/*
 * Page component base for purchase invoicing. It re-renders whenever the controller raises
 * OnStateChanged, and it builds the invoice report for the delivery notes last invoiced. When the
 * print option is chosen, the same report is also sent to the default printer. The
 * subscription made in OnInitializedAsync is removed in Dispose, so the controller no longer calls
 * into a disposed component.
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
    public class EmisioFacturesCompraBase : ComponentBase, IDisposable
    {
        // Controller Albarans Compra
        [Inject] public IEmisioFacturesCompraController Controller { get; set; }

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

            // SelAlbaraKeyDocs was filled by OnAcceptFacturarAsync before the grid selection was
            // cleared, so it still names the invoiced notes.
            var report = await _facturaCompraReportPlugin.ObtenirAlbaransFacturesReportAsync(Controller.SelAlbaraKeyDocs);

            // Si s'ha seleccionat l'opció d'impressió, s'imprimeix a la impressora per defecte
            if (Controller.OpcioImpresioSel == TipusImpresioEnum.Impresio)
            {
                System.Drawing.Printing.PrinterSettings printerSettings = new System.Drawing.Printing.PrinterSettings();
                await report.PrintAsync(printerSettings.PrinterName, new CancellationTokenSource().Token);
            }

            return report;
        }


        ~EmisioFacturesCompraBase()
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
