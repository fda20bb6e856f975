/*
 * Holds the filter for issuing purchase invoices: an optional series and supplier, and a date
 * range.
 */
using MyApp.Application.Abstractions.Dtos;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;

namespace MyApp.FacturesCompra.StdGridPlugin.Data.Models;

public class EmisioFacturesCompraTabularFilter : IDtoData
{
    public SerieMinimalRes? Serie { get; set; } = null;
    public ProveidorMinimalRes? Proveidor { get; set; } = null;
    /// <summary>
    /// Both dates start as today, so the first range covers a single day.
    /// </summary>
    public DateTime DataIni { get; set; } = DateTime.Today;
    public DateTime DataFi { get; set; } = DateTime.Today;
}
