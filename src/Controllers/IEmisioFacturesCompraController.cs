/*
 * Describes the state and actions of the purchase invoicing grid view. The view filters delivery
 * notes by series and supplier, keeps the ones the user selects with their keys, and confirms the
 * invoice and accounting dates in a popup. It can then show the invoice report in the chosen print
 * type.
 */
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.FacturesCompra.StdGridPlugin.Data.Models;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Features.ProveidorFeatures.Projections;


namespace MyApp.FacturesCompra.StdGridPlugin.Controllers;
public interface IEmisioFacturesCompraController : IBaseGridController {
	EmisioFacturesCompraTabularFilter FilterDto { get; set; }

	IReadOnlyList<object> SelAlbarans { get; set; }

	/// <summary>
	/// These keys, not the row objects, are what invoicing needs to identify the selected delivery
	/// notes.
	/// </summary>
	List<int> SelAlbaraKeyDocs { get; set; }

	void NetejaLlistaAlbaransSeleccionats();

	bool IsFacturarPopupVisible { get; set; }

	bool MostrarReportFactura { get; set; }

	DateTime DataFacturacio { get; set; }

	DateTime DataComptable { get; set; }

	/// <summary>
	/// Lets the view enable the invoicing button only when the controller's conditions are met.
	/// </summary>
	bool GetIsFacturarButtonEnabled();

    Task FacturarModelAsync();

    Task OnAcceptFacturarAsync();

    Task OnRejectFacturarAsync();

    bool IsReportPopupVisible { get; set; }

	IList<TipusImpresioEnum> OpcionsImpresio { get; }

	TipusImpresioEnum OpcioImpresioSel { get; set; }

	Task OnTancarReportAsync();

    List<SerieMinimalRes> SeriesDataSource { get; }
    
    IEnumerable<ProveidorMinimalRes> ProveidorsDataSource { get; }


    /// <summary>
    /// Called when a dropdown opens or closes, so its list can be loaded only when needed.
    /// </summary>
    Task OnDropDownSerieVisibleChangedAsync(bool value);
    
    Task OnDropDownProveidorVisibleChangedAsync(bool value);
}
