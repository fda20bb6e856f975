/*
 * Describes the state and actions of the view that repeats past purchase invoices. The user
 * filters by series and fiscal year and selects invoices, keeping their keys. The user then
 * confirms the repetition in a popup and can view the report in a chosen print type.
 */
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.FacturesCompra.StdGridPlugin.Data.Models;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Features.ExerciciFeatures.Projections;


namespace MyApp.FacturesCompra.StdGridPlugin.Controllers;

public interface IRepeticioFacturesCompraController : IBaseGridController {
	RepeticioFacturesCompraTabularFilter FilterDto { get; set; }

	IReadOnlyList<object> SelFactures { get; set; }

	/// <summary>
	/// These keys identify the selected invoices for the repetition.
	/// </summary>
	List<int> SelFacturaKeyDocs { get; set; }

	void NetejaLlistaFacturesSeleccionades();

	bool IsRepetirPopupVisible { get; set; }

	bool GetIsRepetirFacturesButtonEnabled();

	Task RepetirFacturesAsync();

	Task OnAcceptRepetirAsync();

	Task OnRejectRepetirAsync();

	bool IsReportPopupVisible { get; set; }

	IList<TipusImpresioEnum> OpcionsImpresio { get; }

	TipusImpresioEnum OpcioImpresioSel { get; set; }

	Task OnTancarReportAsync();

	List<SerieMinimalRes> SeriesDataSource { get; }
    
	List<ExerciciMinimalRes> ExercicisDataSource { get; }


	/// <summary>
	/// Called when a dropdown opens or closes, so its list can be loaded only when needed.
	/// </summary>
	Task OnDropDownSerieVisibleChangedAsync(bool value);
    
	Task OnDropDownExerciciVisibleChangedAsync(bool value);
}
