/*
 * Asks to invoice the purchase delivery notes named by KeyDocs in the given company, channel,
 * series and year, with the invoice and accounting dates.
 */
using MediatR;
using MyApp.Common.Wrapper;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;

namespace MyApp.FacturesCompra.StdGridPlugin.Data.Requests;

public class FacturarAlbaransCompraReq : IRequest<Result<FacturarAlbaransCompraRes>>
{
    public int CodiEmpresa { get; set; }
    public int CodiCanal { get; set; }
    public string CodiSerie { get; set; } = "";
    public int CodiExercici { get; set; }
    public DateTime DataFacturacio { get; set; }
    public DateTime DataComptable { get; set; }
    public List<int> KeyDocs { get; set; } = new();
}
