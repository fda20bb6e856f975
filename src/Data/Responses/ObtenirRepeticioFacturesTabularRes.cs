/*
 * One row of the invoice repetition grid: a purchase invoice.
 */
namespace MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

/// <summary>
/// Rows come from IFacturaCompraTabularProj's expression, which
/// RepeticioFacturesCompraFacade.LoadDataSourceAsync applies in Select after filtering invoices by
/// company, series, year and number range.
/// </summary>
public class ObtenirRepeticioFacturesTabularRes
{
    public int KeyDoc { get; set; }
    public int CodiFactura { get; set; }
    public DateTime Data { get; set; }
    public string Estat { get; set; }
    public int CodiProveidor { get; set; }
    public string NomFiscal { get; set; }
    public decimal ImportTotal { get; set; }
    public string ImportTotalAmbMask { get; set; }
    public string CodiMoneda { get; set; }
}
