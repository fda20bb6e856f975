// Stand-in for System.Drawing.Printing.PrinterSettings, whose framework version calls the Windows
// printer API. It names the default printer from the DEFAULT_PRINTER setting (environment);
// XtraReport.PrintAsync writes to that printer's spool folder.
namespace System.Drawing.Printing
{
    public class PrinterSettings
    {
        public string PrinterName { get; set; } = Environment.GetEnvironmentVariable("DEFAULT_PRINTER") ?? "Impressora";
    }
}
