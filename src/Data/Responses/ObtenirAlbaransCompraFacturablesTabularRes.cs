/*
 * One row of the invoicing grid: a purchase delivery note that can be invoiced.
 */
namespace MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

public class ObtenirAlbaransCompraFacturablesTabularRes
{
    public int Id { get; set; }
    public int KeyDoc { get; set; }
    public int CodiAlbara { get; set; }
    public DateTime Data { get; set; }
    public string Estat { get; set; }
    public int CodiProveidor { get; set; }
    public string NomFiscal { get; set; }
    public int CodiMagatzem { get; set; }
    public string Referencia { get; set; }
    public decimal ImportTotal { get; set; }
    public string ImportTotalAmbMask { get; set; }
    public string CodiMoneda { get; set; }
}
