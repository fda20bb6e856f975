/*
 * The invoicing result: its code and its translated message.
 */
namespace MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

public class FacturarAlbaransCompraRes
{
    public int ResultCode { get; set; }
    public string ResultMessage { get; set; } = "";
}
