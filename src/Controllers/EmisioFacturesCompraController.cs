/*
 * Drives the purchase invoicing screen. It keeps the filter, the grid data source, the selected
 * rows and the visibility flags of the invoicing dialog and the report popup, and it calls the
 * facade to load invoiceable delivery notes and to invoice them. InitGridAsync loads the grid and
 * raises OnStateChanged so the bound component re-renders. Invoicing runs in a fixed order:
 * FacturarModelAsync opens the dialog with default dates, then OnAcceptFacturarAsync turns the
 * selected rows into KeyDoc codes, invoices them, refreshes the grid, clears the selection and may
 * open the report popup. SelAlbaraKeyDocs survives the clearing, so the report can still be built
 * from it afterwards.
 */
using DevExpress.Data.Linq;
using Microsoft.Extensions.Localization;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Extensions;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.Application.Features.ProveidorFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.Application.Infrastructure.Services;
using MyApp.FacturesCompra.StdGridPlugin.Facades;
using MyApp.FacturesCompra.StdGridPlugin.Data.Models;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;
using MyApp.FacturesCompra.StdSharedPlugin.App.Translations;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MyApp.Application.Infrastructure.Auth;
using MyApp.Application.Features.SessioFeatures.Projections;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using DevExpress.Blazor;
using DevExpress.Data.Async.Helpers;


namespace MyApp.FacturesCompra.StdGridPlugin.Controllers
{
    public class EmisioFacturesCompraController : IEmisioFacturesCompraController
    {
        // Defineix l'esdeveniment
        public event Action? OnStateChanged;

        private IStringLocalizer<FacturesCompraTranslation> _trad { get; set; }
        private IEmisioFacturesCompraFacade _facade { get; set; }
        private IAdsToastService _toastService { get; set; }
        /// <summary>
        /// Rebuilt on every InitGridAsync call and stays null until the first load.
        /// </summary>
        public EntityInstantFeedbackSource? DataSource { get; set; }
        /// <summary>
        /// Holds only the session's series at first, so the combo can show the preselected value
        /// before the full list loads on first opening.
        /// </summary>
        public List<SerieMinimalRes> SeriesDataSource { get; private set; }
        /// <summary>
        /// Holds only the default supplier at first, for the same reason as the series list.
        /// </summary>
        public IEnumerable<ProveidorMinimalRes> ProveidorsDataSource { get; private set; }
        // Data source for print options
        public IList<TipusImpresioEnum> OpcionsImpresio => new[] { TipusImpresioEnum.Previsualitzacio, TipusImpresioEnum.Impresio };
        /// <summary>
        /// InitGridAsync reads series, supplier and date range from here on every load.
        /// </summary>
        public EmisioFacturesCompraTabularFilter? FilterDto { get; set; }
        // Full rows selected in the grid (may include extra columns)
        public IReadOnlyList<object>? SelAlbarans { get; set; }
        /// <summary>
        /// KeyDoc codes of the notes last sent for invoicing. FacturarModelHandlerAsync rebuilds it
        /// and the page component reads it to build the invoice report, so clearing the grid
        /// selection leaves it intact.
        /// </summary>
        public List<int> SelAlbaraKeyDocs { get; set; }
        private SessioDto SessioDto { get; set; }
        public IGrid? GridRef { get; set; }
        /// <summary>
        /// Primary key column names of the AlbaraCompra entity, joined into the grid's key
        /// expression.
        /// </summary>
        public IReadOnlyList<string>? KeyFieldNames { get; set; }
        public bool IsLoadingGrid { get; set; }
        public bool IsReportPopupVisible { get; set; } // Propietat per controlar visibilitat popup
        // Opció d'impressió seleccionada en el popup
        public TipusImpresioEnum OpcioImpresioSel { get; set; }
        public bool IsFacturarPopupVisible { get; set; } // Propietat per controlar visibilitat del diàleg de facturació
        /// <summary>
        /// Opens the report popup after a successful invoicing, with either print option.
        /// </summary>
        public bool MostrarReportFactura { get; set; } // Si l'usuari vol visualitzar el report de factura després de facturar

        /// <summary>
        /// Invoice and accounting dates passed to the facade; both reset to the current date and
        /// time each time the dialog opens.
        /// </summary>
        public DateTime DataFacturacio { get; set; }
        public DateTime DataComptable { get; set; }

        private bool _disposed = false;

        public EmisioFacturesCompraController(IEmisioFacturesCompraFacade facade,
                                              IStringLocalizer<FacturesCompraTranslation> trad,
                                              IAdsToastService toastService,
                                              IEntityPkeysSvc entityPkeysSvc,
                                              ISessioInfoService sessioInfoService)
        {
            _facade = facade
                ?? throw new ArgumentNullException("Facade not ijected");

            _trad = trad
                ?? throw new ArgumentNullException("Trad not ijected");

            _toastService = toastService
                ?? throw new ArgumentNullException("ToastService not ijected");


            // A null service throws here before GetEntityPkeys is called.
            KeyFieldNames = (entityPkeysSvc
                ?? throw new ArgumentNullException("EntityPkeysSvc not ijected")).GetEntityPkeys("AlbaraCompra");


            if (sessioInfoService == null) throw new ArgumentNullException("SessioInfoService not ijected");

            // The session supplies the company, series and exercise year used for the default
            // filter; a null session throws.
            SessioDto = sessioInfoService?.GetSessio()
                ?? throw new Exception("SessioInfoService not ijected");


            // The date range covers the whole session exercise: DaysInMonth for December is always
            // 31, so year Y gives 1 January to 31 December of Y.
            FilterDto = new EmisioFacturesCompraTabularFilter
            {
                Serie = new SerieMinimalRes
                {
                    CodiEmpresa = SessioDto.CodiEmpresa,
                    CodiSerie = SessioDto.CodiSerie
                },
                Proveidor = new ProveidorMinimalRes
                {
                    CodiEmpresa = SessioDto.CodiEmpresa,
                    CodiProveidor = 1 // Codi Magatzem per defecte

                },
                DataIni = new DateTime(SessioDto.CodiExercici, 01, 01),
                DataFi = new DateTime(SessioDto.CodiExercici, 12, DateTime.DaysInMonth(SessioDto.CodiExercici, 12)),
            };

            SeriesDataSource = new()
            {
                FilterDto.Serie
            };

            ProveidorsDataSource = new List<ProveidorMinimalRes>()
            {
                FilterDto.Proveidor
            };

            OpcioImpresioSel = TipusImpresioEnum.Previsualitzacio;

            // Inicializa la col·lecció buida (les files es carreguen completes des de la grid)
            SelAlbarans = new List<ObtenirAlbaransCompraFacturablesTabularRes>();
            SelAlbaraKeyDocs = new();

        }


        /// <summary>
        /// Sets all three flags at once; callers pass the current value for each flag they leave
        /// unchanged.
        /// </summary>
        private void SetUIFlags(bool isLoadingGrid, bool isReportPopupVisible, bool isFacturarPopupVisible)
        {
            IsLoadingGrid = isLoadingGrid;
            IsReportPopupVisible = isReportPopupVisible;
            IsFacturarPopupVisible = isFacturarPopupVisible;
        }


        public async Task InitGridAsync()
        {
            // Marks the grid as loading while the facade query runs.
            SetUIFlags(true, IsReportPopupVisible, IsFacturarPopupVisible);

            // Falls back to the session series, and below to supplier 1, when the combos have been
            // cleared to null.
            string codiSerie = FilterDto.Serie != null
                ? FilterDto.Serie.CodiSerie
                : SessioDto.CodiSerie;

            int codiProveidor = FilterDto.Proveidor != null
                ? FilterDto.Proveidor.CodiProveidor
                : 1; // Per defecte, codi de magatzem 1

            try
            {
                var data = await _facade.LoadDataSourceAsync(codiSerie, codiProveidor, FilterDto.DataIni, FilterDto.DataFi);

                // Releases the previous source before it is replaced.
                DataSource?.Dispose();

                // The handler gives the source the loaded query and the key names joined by ';', so
                // two names A and B form the composite key 'A;B'.
                DataSource = new EntityInstantFeedbackSource((e) =>
                {
                    e.KeyExpression = string.Join(";", KeyFieldNames);
                    e.QueryableSource = data;
                });
            }
            finally
            {
                // Clears the loading flag even when the load fails.
                SetUIFlags(false, IsReportPopupVisible, IsFacturarPopupVisible);

                // Lets subscribed components re-render with the new source.
                NotifyStateChanged();
            }
        }

        /// <summary>
        /// The null-conditional call makes raising the event with no subscribers do nothing.
        /// </summary>
        private void NotifyStateChanged() => OnStateChanged?.Invoke();

        // Neteja la llista d'albarans seleccionats
        public void NetejaLlistaAlbaransSeleccionats() => SelAlbarans = new ObservableRangeCollection<object>();

        // Comprova si hi ha files seleccionades
        public bool GetIsFacturarButtonEnabled() => SelAlbarans.Any();



        // Acció que executa la comanda de facturar.
        private async Task<Result<int>> FacturarModelHandlerAsync()
        {
            // Extreu els codis d'albarà de les files seleccionades
            SelAlbaraKeyDocs = new List<int>();

            // foreach casts every item to the DevExpress thread-safe proxy that the instant
            // feedback grid uses for its rows, so the selection must contain only such proxies.
            // Proxies whose original row is another type are skipped.
            foreach (ReadonlyThreadSafeProxyForObjectFromAnotherThread item in SelAlbarans)
            {
                if (item.OriginalRow is ObtenirAlbaransCompraFacturablesTabularRes Albara)
                {
                    SelAlbaraKeyDocs.Add(Albara.KeyDoc);
                }
            }

            // An empty selection or a missing series skips the facade call and fails with the
            // localized message.
            if (SelAlbaraKeyDocs != null && SelAlbaraKeyDocs.Any() && FilterDto != null && FilterDto.Serie != null)
            {
                // Series, codes and both dialog dates go to the facade in one call.
                Result<FacturarAlbaransCompraRes> response = await _facade.FacturarAlbaransAsync(FilterDto.Serie.CodiSerie, SelAlbaraKeyDocs, DataFacturacio, DataComptable);

                // The Result value is 0 on failure and 1 on success; the message is the facade's
                // first one, or none if it returned none.
                if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault()); // Retorna un resultat fallit si no s'ha pogut facturar
                return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault()); // Comanda de facturar executada amb èxit
            }
            else
            {
                return await Result<int>.FailAsync(0, BuscarTrad("Error de conversió")); // Retorna un resultat fallit
            }
        }



        // Acció quan l'usuari tanca el report
        public async Task OnTancarReportAsync()
        {
            // Amaga el report
            SetUIFlags(IsLoadingGrid, false, IsFacturarPopupVisible);
            await Task.CompletedTask;
        }

        // Mostra el toast d'èxit o error després d'executar la comanda de facturar albarà.
        private void DisplayToast(Result<int> result)
        {
            //execute toast
            ResultToastModel toast = new(result);
            // Description and level are taken from a ResultToastModel built from the result.
            _toastService.ShowToast(toast.ResultDescription, toast.AdsToastLevel);
        }

        // Localització de text en Dashboard
        public string BuscarTrad(string trad)
        {
            // Looks the key up in the FacturesCompraTranslation resources; the LocalizedString
            // converts implicitly to string.
            return _trad[trad];
        }

        // Acció per obrir el diàleg de facturació
        public async Task FacturarModelAsync()
        {
            // Only opens the dialog; nothing is invoiced until OnAcceptFacturarAsync.
            SetUIFlags(IsLoadingGrid, IsReportPopupVisible, true);

            // Valors per defecte per als selectors del diàleg
            DataFacturacio = DateTime.Now;
            DataComptable = DateTime.Now;
            await Task.CompletedTask;
        }

        // Acció quan l'usuari confirma la facturació des del diàleg: en aquest moment es realitza la comanda
        public async Task OnAcceptFacturarAsync()
        {
            // Executa la comanda de facturar
            Result<int> result = await FacturarModelHandlerAsync();
            // The toast is shown for both success and failure.
            DisplayToast(result);

            // On failure the dialog stays open, so the user can change the dates or cancel.
            if (result.Succeeded)
            {
                // Tanca el diàleg
                SetUIFlags(IsLoadingGrid, IsReportPopupVisible, false);

                // Refresca la graella
                await InitGridAsync();

                //Neteja la llista d'albarans seleccionats
                NetejaLlistaAlbaransSeleccionats();

                // Si l'usuari ha triat visualitzar el report, mostra'l
                if (MostrarReportFactura) SetUIFlags(IsLoadingGrid, true, IsFacturarPopupVisible);
            }


            await Task.CompletedTask;
        }

        // Acció quan l'usuari cancel·la la facturació
        public async Task OnRejectFacturarAsync()
        {
            // Closes the dialog without touching the selection or SelAlbaraKeyDocs.
            SetUIFlags(IsLoadingGrid, IsReportPopupVisible, false);
            await Task.CompletedTask;
        }

        // Carrega les dades desplegables d'Series si es desplega el Combo de series (Càrrega lazy)
        public async Task OnDropDownSerieVisibleChangedAsync(bool value)
        {
            // Only opening the combo reloads the list; closing it keeps the loaded one.
            if (value)
            {
                SeriesDataSource = await _facade.SerieCmbDataAsync();
            }
        }

        // Carrega les dades desplegables de Proveidors si es desplega el Combo de proveidors (Càrrega lazy)
        public async Task OnDropDownProveidorVisibleChangedAsync(bool value)
        {
            if (value)
            {
                ProveidorsDataSource = await _facade.ProveidorCmbDataAsync();
            }
        }

        #region Dispose        

        /// <summary>
        /// Finalizer path; there is nothing unmanaged to release.
        /// </summary>
        ~EmisioFacturesCompraController()
        {
            Dispose(false);
        }

        protected virtual void Dispose(bool disposing)
        {
            // _disposed makes repeated calls do nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    DataSource?.Dispose();
                }

                _disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Skips the finalizer once the object has been disposed explicitly.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
