/*
 * Holds the filter for repeating purchase invoices: an optional series and fiscal year, plus a
 * range of invoice numbers.
 */
using MyApp.Application.Abstractions.Dtos;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;

namespace MyApp.FacturesCompra.StdGridPlugin.Data.Models;

public class RepeticioFacturesCompraTabularFilter : IDtoData
{
    public SerieMinimalRes? Serie { get; set; } = null;
    public ExerciciMinimalRes? Exercici { get; set; } = null;
    /// <summary>
    /// Both ends of the number range start at 0.
    /// </summary>
    public int CodiFacturaIni { get; set; } = 0;
    public int CodiFacturaFi { get; set; } = 0;
}
