/*
 * Drives the screen that reprints purchase invoices. It keeps the filter of series, exercise year
 * and invoice number range, the grid data source, the selected rows and the visibility flags of
 * the confirm dialog and the report popup. InitGridAsync loads matching invoices through the
 * facade and raises OnStateChanged so the bound component re-renders. Reprinting runs in a fixed
 * order: RepetirFacturesAsync opens the confirm dialog, then OnAcceptRepetirAsync turns the
 * selected rows into KeyDoc codes, swaps the dialog for the report popup and clears the selection.
 * No invoice is changed here; the page component builds, and may print, the report from
 * SelFacturaKeyDocs.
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
using MyApp.Application.Features.ExerciciFeatures.Projections;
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
using DevExpress.Blazor;
using DevExpress.Data.Async.Helpers;


namespace MyApp.FacturesCompra.StdGridPlugin.Controllers
{
    public class RepeticioFacturesCompraController : IRepeticioFacturesCompraController
    {
        // Defineix l'esdeveniment
        public event Action? OnStateChanged;

        private IStringLocalizer<FacturesCompraTranslation> _trad { get; set; }
        private IRepeticioFacturesCompraFacade _facade { get; set; }
        private IAdsToastService _toastService { get; set; }
        public EntityInstantFeedbackSource? DataSource { get; set; }
        public List<SerieMinimalRes> SeriesDataSource { get; private set; }
        /// <summary>
        /// Holds only the session exercise at first, so the combo can show it before the full list
        /// loads.
        /// </summary>
        public List<ExerciciMinimalRes> ExercicisDataSource { get; private set; }
        // Data source for print options
        public IList<TipusImpresioEnum> OpcionsImpresio => new[] { TipusImpresioEnum.Previsualitzacio, TipusImpresioEnum.Impresio };
        /// <summary>
        /// InitGridAsync reads series, exercise and invoice number range from here on every load.
        /// </summary>
        public RepeticioFacturesCompraTabularFilter? FilterDto { get; set; }
        // Full rows selected in the grid (may include extra columns)
        public IReadOnlyList<object>? SelFactures { get; set; }
        /// <summary>
        /// KeyDoc codes read by the page component's GetReportAsync; they stay after the grid
        /// selection is cleared.
        /// </summary>
        public List<int> SelFacturaKeyDocs { get; set; }
        private SessioDto SessioDto { get; set; }
        public IGrid? GridRef { get; set; }
        /// <summary>
        /// Primary key column names of the FacturaCompra entity, joined into the grid's key
        /// expression.
        /// </summary>
        public IReadOnlyList<string>? KeyFieldNames { get; set; }
        public bool IsLoadingGrid { get; set; }
        /// <summary>
        /// Shown by RepetirFacturesAsync and closed by either accept or reject.
        /// </summary>
        public bool IsRepetirPopupVisible { get; set; } // Controla la visibilitat del dialog confirm
        public bool IsReportPopupVisible { get; set; } // Propietat per controlar visibilitat popup
        // Opció d'impressió seleccionada en el popup
        public TipusImpresioEnum OpcioImpresioSel { get; set; }

        private bool _disposed = false;

        public RepeticioFacturesCompraController(IRepeticioFacturesCompraFacade facade, IStringLocalizer<FacturesCompraTranslation> trad, IAdsToastService toastService, IEntityPkeysSvc entityPkeysSvc, ISessioInfoService sessioInfoService)
        {
            _facade = facade
                ?? throw new ArgumentNullException("Facade not ijected");

            _trad = trad
                ?? throw new ArgumentNullException("Trad not ijected");

            _toastService = toastService
                ?? throw new ArgumentNullException("ToastService not ijected");


            // A null service throws here before GetEntityPkeys is called.
            KeyFieldNames = (entityPkeysSvc
                ?? throw new ArgumentNullException("EntityPkeysSvc not ijected")).GetEntityPkeys("FacturaCompra");


            if (sessioInfoService == null) throw new ArgumentNullException("SessioInfoService not ijected");

            // The session supplies the company, series and exercise used for the default filter; a
            // null session throws.
            SessioDto = sessioInfoService?.GetSessio()
                ?? throw new Exception("SessioInfoService not ijected");


            // CodiFacturaIni keeps the filter type's default, so only the upper bound of the
            // number range, 9999, is set here.
            FilterDto = new RepeticioFacturesCompraTabularFilter
            {
                Serie = new SerieMinimalRes
                {
                    CodiEmpresa = SessioDto.CodiEmpresa,
                    CodiSerie = SessioDto.CodiSerie
                },
                Exercici = new ExerciciMinimalRes
                {
                    CodiEmpresa = SessioDto.CodiEmpresa,
                    CodiExercici = SessioDto.CodiExercici
                },
                CodiFacturaFi = 9999
            };

            ExercicisDataSource = new()
            {
                FilterDto.Exercici
            };

            SeriesDataSource = new()
            {
                FilterDto.Serie
            };

            OpcioImpresioSel = TipusImpresioEnum.Previsualitzacio;

            // Inicializar la col·lecció amb les files seleccionades
            SelFactures = new List<ObtenirRepeticioFacturesTabularRes>();
            SelFacturaKeyDocs = new();

        }


        /// <summary>
        /// Sets all three flags at once; callers pass the current value for each flag they keep.
        /// </summary>
        private void SetUIFlags(bool isLoadingGrid, bool isReportPopupVisible, bool isRepetirPopupVisible)
        {
            IsLoadingGrid = isLoadingGrid;
            IsReportPopupVisible = isReportPopupVisible;
            IsRepetirPopupVisible = isRepetirPopupVisible;
        }

        public async Task InitGridAsync()
        {
            // Marks the grid as loading during the facade query.
            SetUIFlags(true, IsReportPopupVisible, IsRepetirPopupVisible);

            // A null series or exercise in the filter falls back to the session values.
            string codiSerie = FilterDto.Serie != null
                ? FilterDto.Serie.CodiSerie
                : SessioDto.CodiSerie;
            int codiExercici = FilterDto.Exercici != null
                ? FilterDto.Exercici.CodiExercici
                : SessioDto.CodiExercici;

            try
            {
                var data = await _facade.LoadDataSourceAsync(codiSerie, codiExercici, FilterDto.CodiFacturaIni, FilterDto.CodiFacturaFi);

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
                SetUIFlags(false, IsReportPopupVisible, IsRepetirPopupVisible);

                // Lets subscribed components re-render with the new source.
                NotifyStateChanged();
            }
        }

        /// <summary>
        /// The null-conditional call makes raising the event with no subscribers do nothing.
        /// </summary>
        private void NotifyStateChanged() => OnStateChanged?.Invoke();

        // Neteja la llista de files seleccionades
        public void NetejaLlistaFacturesSeleccionades() => SelFactures = new ObservableRangeCollection<object>();

        // Comprova si hi ha files seleccionades
        public bool GetIsRepetirFacturesButtonEnabled() => SelFactures.Any();



        // Acció quan l'usuari tanca el report
        public async Task OnTancarReportAsync()
        {
            // Amaga el report
            SetUIFlags(IsLoadingGrid, false, IsRepetirPopupVisible);
            await Task.CompletedTask;
        }

        // Mostra el toast d'èxit o error
        private void DisplayToast(Result<int> result)
        {
            // Description and level are taken from a ResultToastModel built from the result.
            ResultToastModel toast = new(result);
            _toastService.ShowToast(toast.ResultDescription, toast.AdsToastLevel);
        }

        // Localització de text en Dashboard
        public string BuscarTrad(string trad)
        {
            // Looks the key up in the FacturesCompraTranslation resources; the LocalizedString
            // converts implicitly to string.
            return _trad[trad];
        }

        // Acció que obre el dialeg de confirmació de la còpia
        public async Task RepetirFacturesAsync()
        {
            // Only opens the confirm dialog; the codes are taken when the user accepts.
            SetUIFlags(IsLoadingGrid, IsReportPopupVisible, true);
            await Task.CompletedTask;
        }

        // Acció que comença el procés de repetició
        public async Task OnAcceptRepetirAsync()
        {
            // Rebuilt on each accept, so it holds only the rows selected at that moment.
            SelFacturaKeyDocs = new List<int>();

            // foreach casts every item to the DevExpress thread-safe proxy that the instant
            // feedback grid uses for its rows, so the selection must contain only such proxies.
            foreach (ReadonlyThreadSafeProxyForObjectFromAnotherThread item in SelFactures)
            {
                // Obté la fila original de l'element de la graella
                if (item.OriginalRow is ObtenirRepeticioFacturesTabularRes factura)
                {
                    SelFacturaKeyDocs.Add(factura.KeyDoc);
                }
            }

            // Opens the report popup and closes the confirm dialog in one step; the popup's report
            // is then built from SelFacturaKeyDocs.
            SetUIFlags(IsLoadingGrid, true, false);

            //Neteja la llista de files seleccionades
            NetejaLlistaFacturesSeleccionades();

            await Task.CompletedTask;

        }

        // Acció quan l'usuari cancel·la la repetició
        public async Task OnRejectRepetirAsync()
        {
            // Closes the confirm dialog and keeps the selection.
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

        // Carrega les dades desplegables d'Exercicis si es desplega el Combo de exercicis (Càrrega lazy)
        public async Task OnDropDownExerciciVisibleChangedAsync(bool value)
        {
            // Only opening the combo reloads the exercise list.
            if (value)
            {
                ExercicisDataSource = await _facade.ExerciciCmbDataAsync();
            }
        }

        #region Dispose        

        ~RepeticioFacturesCompraController()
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
