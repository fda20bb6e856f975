/*
 * Builds the invoice-repetition screen by hand on a RenderTreeBuilder, and keeps all of its state
 * and behaviour on Controller. The filter form writes series, fiscal year and the invoice number
 * range straight into Controller.FilterDto. The Buscar button reloads the grid, and the grid's
 * checkbox selection is written back into Controller.SelFactures. The Repetir button opens a
 * confirmation popup that also holds a radio group for the print option. The popup's Yes and No
 * buttons go to Controller's accept and reject handlers, and a separate report popup calls
 * GetReportAsync with the chosen print option.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using DevExpress.Blazor;
using DevExpress.XtraReports.UI;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MyApp.Application.Features.ExerciciFeatures.Projections;
using MyApp.Application.Features.SerieFeatures.Projections;
using MyApp.BlazorComponents;
using MyApp.BlazorComponents.DialogsWindows;
using MyApp.BlazorComponents.Reports;
using MyApp.Common.Enums;

namespace MyApp.FacturesCompra.StdGridPlugin.Components;


public class RepeticioFacturesCompra : RepeticioFacturesCompraBase
{
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // Nothing at all is rendered while Controller is null, so the screen stays empty until the
        // base class has assigned it.
        if (Controller != null)
        {
            // The loading panel wraps both the filter form and the grid, which are built through
            // BuildFiltreForm. While Controller.IsLoadingGrid is true it covers that whole area
            // with the "Carregant..." text.
            __builder.OpenComponent<DxLoadingPanel>(0);
            __builder.AddComponentParameter(1, "Visible", Controller.IsLoadingGrid);
            __builder.AddComponentParameter(2, "Text", Controller.BuscarTrad("Carregant..."));
            __builder.AddComponentParameter(3, "CssClass", "w-100 h-75 mt-2");
            __builder.AddAttribute(4, "ChildContent", new RenderFragment(BuildFiltreForm));
            __builder.CloseComponent();

            // The sequence number jumps from 4 to 142 because 5–141 are used by the nested
            // fragments. Each number must stay constant for its position so Blazor's diffing can
            // match frames between renders, and gaps are allowed.
            __builder.OpenComponent<AdsMessagePopup>(142);
            __builder.AddComponentParameter(143, "Visible", Controller.IsRepetirPopupVisible);
            __builder.AddComponentParameter(144, "Width", "250px");
            __builder.AddComponentParameter(145, "HeaderText", Controller.BuscarTrad("Repetir"));
            __builder.AddComponentParameter(146, "PrimaryText", Controller.BuscarTrad("Si"));
            __builder.AddComponentParameter(147, "SecondaryText", Controller.BuscarTrad("No"));
            // The popup raises a bool, but the handlers take no argument, so the bool is
            // discarded. Passing this as receiver sends the callback through this component's
            // event handling, so the component re-renders once the handler's task completes.
            __builder.AddComponentParameter(148, "OnClickPrimary", EventCallback.Factory.Create<bool>(this, new Func<Task>(Controller.OnAcceptRepetirAsync)));
            __builder.AddComponentParameter(149, "OnClickSecondary", EventCallback.Factory.Create<bool>(this, new Func<Task>(Controller.OnRejectRepetirAsync)));
            __builder.AddAttribute(150, "ChildContent", new RenderFragment(BuildOpcionsImpresio));
            __builder.CloseComponent();

            // The report popup is rendered on every pass, and Controller.IsReportPopupVisible
            // decides whether it shows.
            __builder.OpenComponent<AdsReportPopup>(164);
            __builder.AddComponentParameter(165, "Visible", Controller.IsReportPopupVisible);
            // OnClosed gets a plain Func<Task> rather than an EventCallback, so closing the report
            // does not re-render this component through an event receiver.
            __builder.AddComponentParameter(166, "OnClosed", new Func<Task>(Controller.OnTancarReportAsync));
            __builder.AddAttribute(167, "ChildContent", new RenderFragment(BuildReportViewer));
            __builder.CloseComponent();
        }
    }

    private void BuildFiltreForm(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(5);
        builder.AddComponentParameter(6, "Model", Controller.FilterDto);
        // The EditForm is bound to FilterDto and gives the EditContext that the editors'
        // ValueExpression parameters refer to. The context argument itself is not read here.
        builder.AddAttribute(7, "ChildContent", new RenderFragment<EditContext>(formContext => formBuilder =>
        {
            formBuilder.OpenComponent<DxFormLayout>(8);
            formBuilder.AddComponentParameter(9, "CaptionPosition", CaptionPosition.Vertical);
            formBuilder.AddComponentParameter(10, "CssClass", "w-100");
            formBuilder.AddAttribute(11, "ChildContent", new RenderFragment(BuildFiltreLayout));
            formBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildFiltreLayout(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayoutGroup>(12);
        builder.AddComponentParameter(13, "ColSpanMd", 12);
        builder.AddAttribute(14, "HeaderTemplate", new RenderFragment<IFormLayoutGroupInfo>(context => headerBuilder =>
        {
            headerBuilder.OpenElement(15, "div");
            headerBuilder.AddAttribute(16, "class", "p-2 border-bottom");
            headerBuilder.OpenElement(17, "em");
            headerBuilder.AddContent(18, Controller.BuscarTrad("Filtre"));
            headerBuilder.CloseElement();
            headerBuilder.CloseElement();
        }));
        // The filter editors go into the group's Items slot, and the grid is added below as a
        // separate full-width item.
        builder.AddAttribute(19, "Items", new RenderFragment(BuildFiltreItems));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(97);
        builder.AddComponentParameter(98, "ColSpanMd", 12);
        builder.AddComponentParameter(99, "Caption", "");
        // The RenderFragment<object> ignores its argument and returns the BuildGrid method as the
        // fragment to render.
        builder.AddAttribute(100, "ChildContent", new RenderFragment<object>(context => BuildGrid));
        builder.CloseComponent();
    }

    private void BuildFiltreItems(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsFormLayoutItem>(20);
        builder.AddComponentParameter(21, "Caption", Controller.BuscarTrad("Sèrie"));
        builder.AddComponentParameter(22, "ColSpanMd", 2);
        // Series and fiscal year carry the required-caption CSS class, but no validation is
        // attached in this method.
        builder.AddComponentParameter(23, "CaptionCssClass", "required-caption");
        builder.AddAttribute(24, "ChildContent", new RenderFragment<object>(context => BuildSerieCombo));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(42);
        builder.AddComponentParameter(43, "Caption", Controller.BuscarTrad("Exercici"));
        builder.AddComponentParameter(44, "ColSpanMd", 2);
        builder.AddComponentParameter(45, "CaptionCssClass", "required-caption");
        builder.AddAttribute(46, "ChildContent", new RenderFragment<object>(context => BuildExerciciCombo));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(64);
        builder.AddComponentParameter(65, "Caption", Controller.BuscarTrad("De factura"));
        builder.AddComponentParameter(66, "ColSpanMd", 1);
        builder.AddAttribute(67, "ChildContent", new RenderFragment<object>(context => BuildFacturaIniSpinEdit));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(74);
        builder.AddComponentParameter(75, "Caption", Controller.BuscarTrad("A factura"));
        builder.AddComponentParameter(76, "ColSpanMd", 1);
        builder.AddAttribute(77, "ChildContent", new RenderFragment<object>(context => BuildFacturaFiSpinEdit));
        builder.CloseComponent();

        builder.OpenComponent<AdsFormLayoutItem>(84);
        builder.AddComponentParameter(85, "Caption", "");
        builder.AddComponentParameter(86, "ColSpanMd", 2);
        builder.AddAttribute(87, "ChildContent", new RenderFragment<object>(context => BuildBotons));
        builder.CloseComponent();
    }

    private void BuildSerieCombo(RenderTreeBuilder builder)
    {
        // The expression names FilterDto.Serie so the form's edit context can identify this field.
        Expression<Func<SerieMinimalRes>> valueExpression = () => Controller.FilterDto.Serie;

        builder.OpenComponent<AdsComboBox<SerieMinimalRes, SerieMinimalRes>>(25);
        builder.AddAttribute(26, "id", "serie_combobox");
        builder.AddComponentParameter(27, "Data", Controller.SeriesDataSource);
        // Opening or closing the series dropdown forwards the new visibility to the controller.
        // The controller's returned Task is awaited before the component re-renders.
        builder.AddComponentParameter(28, "DropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => Controller.OnDropDownSerieVisibleChangedAsync(value)));
        // The two placeholders match the two columns defined below, CodiSerie then NomSerie. For
        // example, code A with description General shows as "A General".
        builder.AddComponentParameter(29, "TextFormatString", "{0} {1}");
        builder.AddComponentParameter(30, "Value", Controller.FilterDto.Serie);
        // Picking a series writes it straight into FilterDto. Because the callback's receiver is
        // this component, the new value appears on the next render.
        builder.AddComponentParameter(31, "ValueChanged", EventCallback.Factory.Create<SerieMinimalRes>(this, (SerieMinimalRes __value) => Controller.FilterDto.Serie = __value));
        builder.AddComponentParameter(32, "ValueExpression", valueExpression);
        builder.AddAttribute(33, "Columns", new RenderFragment(columnsBuilder =>
        {
            columnsBuilder.OpenComponent<DxListEditorColumn>(34);
            columnsBuilder.AddComponentParameter(35, "FieldName", "CodiSerie");
            columnsBuilder.AddComponentParameter(36, "Caption", Controller.BuscarTrad("Codi"));
            columnsBuilder.CloseComponent();
            columnsBuilder.OpenComponent<DxListEditorColumn>(38);
            columnsBuilder.AddComponentParameter(39, "FieldName", "NomSerie");
            columnsBuilder.AddComponentParameter(40, "Caption", Controller.BuscarTrad("Descripció"));
            columnsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildExerciciCombo(RenderTreeBuilder builder)
    {
        Expression<Func<ExerciciMinimalRes>> valueExpression = () => Controller.FilterDto.Exercici;

        builder.OpenComponent<AdsComboBox<ExerciciMinimalRes, ExerciciMinimalRes>>(47);
        builder.AddAttribute(48, "id", "exercici_combobox");
        builder.AddComponentParameter(49, "Data", Controller.ExercicisDataSource);
        // The fiscal-year dropdown works the same way as the series one, but reports through
        // OnDropDownExerciciVisibleChangedAsync.
        builder.AddComponentParameter(50, "DropDownVisibleChanged", EventCallback.Factory.Create<bool>(this, (bool value) => Controller.OnDropDownExerciciVisibleChangedAsync(value)));
        // The placeholders follow the columns below, CodiExercici then NomExercici.
        builder.AddComponentParameter(51, "TextFormatString", "{0} {1}");
        builder.AddComponentParameter(52, "Value", Controller.FilterDto.Exercici);
        builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<ExerciciMinimalRes>(this, (ExerciciMinimalRes __value) => Controller.FilterDto.Exercici = __value));
        builder.AddComponentParameter(54, "ValueExpression", valueExpression);
        builder.AddAttribute(55, "Columns", new RenderFragment(columnsBuilder =>
        {
            columnsBuilder.OpenComponent<DxListEditorColumn>(56);
            columnsBuilder.AddComponentParameter(57, "FieldName", "CodiExercici");
            columnsBuilder.AddComponentParameter(58, "Caption", Controller.BuscarTrad("Codi"));
            columnsBuilder.CloseComponent();
            columnsBuilder.OpenComponent<DxListEditorColumn>(60);
            columnsBuilder.AddComponentParameter(61, "FieldName", "NomExercici");
            columnsBuilder.AddComponentParameter(62, "Caption", Controller.BuscarTrad("Descripció"));
            columnsBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildFacturaIniSpinEdit(RenderTreeBuilder builder)
    {
        // The range bounds are plain int values, so an untouched spin edit holds 0, the default
        // for int, rather than null.
        Expression<Func<int>> valueExpression = () => Controller.FilterDto.CodiFacturaIni;

        builder.OpenComponent<AdsSpinEdit<int>>(68);
        builder.AddAttribute(69, "id", "facturaini_spinedit");
        builder.AddComponentParameter(70, "Value", Controller.FilterDto.CodiFacturaIni);
        // Each change overwrites FilterDto.CodiFacturaIni. Nothing here checks it against
        // CodiFacturaFi.
        builder.AddComponentParameter(71, "ValueChanged", EventCallback.Factory.Create<int>(this, (int __value) => Controller.FilterDto.CodiFacturaIni = __value));
        builder.AddComponentParameter(72, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    private void BuildFacturaFiSpinEdit(RenderTreeBuilder builder)
    {
        Expression<Func<int>> valueExpression = () => Controller.FilterDto.CodiFacturaFi;

        builder.OpenComponent<AdsSpinEdit<int>>(78);
        builder.AddAttribute(79, "id", "facturafi_spinedit");
        builder.AddComponentParameter(80, "Value", Controller.FilterDto.CodiFacturaFi);
        builder.AddComponentParameter(81, "ValueChanged", EventCallback.Factory.Create<int>(this, (int __value) => Controller.FilterDto.CodiFacturaFi = __value));
        builder.AddComponentParameter(82, "ValueExpression", valueExpression);
        builder.CloseComponent();
    }

    private void BuildBotons(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxButton>(88);
        builder.AddComponentParameter(89, "Text", Controller.BuscarTrad("Buscar"));
        // Buscar only calls InitGridAsync. The values the search uses are already in FilterDto
        // because each editor writes through on change.
        builder.AddComponentParameter(90, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Controller.InitGridAsync)));
        builder.CloseComponent();

        builder.OpenComponent<DxButton>(92);
        builder.AddComponentParameter(93, "Text", Controller.BuscarTrad("Repetir"));
        // Enabled is evaluated only when this component renders. The button therefore follows
        // GetIsRepetirFacturesButtonEnabled after events that re-render it, such as a grid
        // selection change.
        builder.AddComponentParameter(94, "Enabled", Controller.GetIsRepetirFacturesButtonEnabled());
        // Repetir calls RepetirFacturesAsync. The confirmation popup appears only when that
        // handler leaves IsRepetirPopupVisible true.
        builder.AddComponentParameter(95, "Click", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(Controller.RepetirFacturesAsync)));
        builder.CloseComponent();
    }

    private void BuildGrid(RenderTreeBuilder builder)
    {
        builder.OpenComponent<AdsGrid>(101);
        builder.AddComponentParameter(102, "Data", Controller.DataSource);
        // Controller.KeyFieldNames sets which fields identify a row, and the grid uses them to
        // keep track of selected items.
        builder.AddComponentParameter(103, "KeyFieldNames", Controller.KeyFieldNames);
        builder.AddComponentParameter(104, "SelectedDataItems", Controller.SelFactures);
        // Each selection change replaces SelFactures with the grid's new list of selected row
        // objects. The controller therefore always reads the current selection, and an empty list
        // when nothing is ticked.
        builder.AddComponentParameter(105, "SelectedDataItemsChanged", EventCallback.Factory.Create<IReadOnlyList<object>>(this, (IReadOnlyList<object> __value) => Controller.SelFactures = __value));
        builder.AddAttribute(106, "Columns", new RenderFragment(columnsBuilder =>
        {
            // The selection column supplies the per-row checkboxes whose state reaches
            // SelFactures.
            columnsBuilder.OpenComponent<DxGridSelectionColumn>(107);
            columnsBuilder.AddComponentParameter(108, "Width", "80px");
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<DxGridDataColumn>(110);
            columnsBuilder.AddComponentParameter(111, "Caption", Controller.BuscarTrad("Nº factura"));
            columnsBuilder.AddComponentParameter(112, "FieldName", "CodiFactura");
            columnsBuilder.AddComponentParameter(113, "Width", "100px");
            // The grid starts sorted by invoice number, highest first. For example, invoices 118,
            // 120 and 119 are listed as 120, 119, 118.
            columnsBuilder.AddComponentParameter(114, "SortIndex", 0);
            columnsBuilder.AddComponentParameter(115, "SortOrder", GridColumnSortOrder.Descending);
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<DxGridDataColumn>(117);
            columnsBuilder.AddComponentParameter(118, "Caption", Controller.BuscarTrad("Data"));
            columnsBuilder.AddComponentParameter(119, "FieldName", "Data");
            columnsBuilder.AddComponentParameter(120, "Width", "85px");
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<DxGridDataColumn>(122);
            columnsBuilder.AddComponentParameter(123, "Caption", Controller.BuscarTrad("Proveidor"));
            columnsBuilder.AddComponentParameter(124, "FieldName", "CodiProveidor");
            columnsBuilder.AddComponentParameter(125, "Width", "100px");
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<DxGridDataColumn>(127);
            columnsBuilder.AddComponentParameter(128, "Caption", Controller.BuscarTrad("Nom"));
            columnsBuilder.AddComponentParameter(129, "FieldName", "NomFiscal");
            // The name column takes whatever width the fixed-width columns leave.
            columnsBuilder.AddComponentParameter(130, "Width", "100%");
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<DxGridDataColumn>(132);
            columnsBuilder.AddComponentParameter(133, "Caption", Controller.BuscarTrad("Total"));
            // The total column shows ImportTotalAmbMask, a field from the row data, rather than a
            // number formatted here.
            columnsBuilder.AddComponentParameter(134, "FieldName", "ImportTotalAmbMask");
            columnsBuilder.AddComponentParameter(135, "Width", "110px");
            columnsBuilder.CloseComponent();

            columnsBuilder.OpenComponent<DxGridDataColumn>(137);
            columnsBuilder.AddComponentParameter(138, "Caption", Controller.BuscarTrad("Moneda"));
            columnsBuilder.AddComponentParameter(139, "FieldName", "CodiMoneda");
            columnsBuilder.AddComponentParameter(140, "Width", "110px");
            columnsBuilder.CloseComponent();
        }));
        // The reference capture hands the grid instance to Controller.GridRef after it is
        // rendered. GridRef stays unassigned until the grid has rendered at least once.
        builder.AddComponentReferenceCapture(141, __value => Controller.GridRef = (AdsGrid)__value);
        builder.CloseComponent();
    }

    private void BuildOpcionsImpresio(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DxFormLayout>(151);
        builder.AddComponentParameter(152, "CaptionPosition", CaptionPosition.Vertical);
        builder.AddComponentParameter(153, "CssClass", "w-100");
        builder.AddAttribute(154, "ChildContent", new RenderFragment(layoutBuilder =>
        {
            layoutBuilder.OpenComponent<AdsFormLayoutItem>(155);
            layoutBuilder.AddComponentParameter(156, "Caption", "");
            layoutBuilder.AddComponentParameter(157, "ColSpanMd", 12);
            layoutBuilder.AddAttribute(158, "ChildContent", new RenderFragment<object>(context => itemBuilder =>
            {
                // The radio group is bound to Controller.OpcioImpresioSel, and BuildReportViewer
                // later passes that same property on. The option picked in the confirmation popup
                // is therefore the one the report viewer receives.
                Expression<Func<TipusImpresioEnum>> valueExpression = () => Controller.OpcioImpresioSel;

                itemBuilder.OpenComponent<DxRadioGroup<TipusImpresioEnum, TipusImpresioEnum>>(159);
                // The radio items come from Controller.OpcionsImpresio. Each item is a
                // TipusImpresioEnum value and is used directly as the selected value.
                itemBuilder.AddComponentParameter(160, "Data", Controller.OpcionsImpresio);
                itemBuilder.AddComponentParameter(161, "Value", Controller.OpcioImpresioSel);
                itemBuilder.AddComponentParameter(162, "ValueChanged", EventCallback.Factory.Create<TipusImpresioEnum>(this, (TipusImpresioEnum __value) => Controller.OpcioImpresioSel = __value));
                itemBuilder.AddComponentParameter(163, "ValueExpression", valueExpression);
                itemBuilder.CloseComponent();
            }));
            layoutBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildReportViewer(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DocumentReportViewer>(168);
        // The viewer fetches its report through the GetReportAsync callback. This component only
        // passes that method on and does not build the report itself.
        builder.AddComponentParameter(169, "OnGetReportAsync", new Func<Task<XtraReport>>(GetReportAsync));
        // OpcioImpresioSel is read again on every render. A change made in the radio group reaches
        // the viewer the next time this component renders.
        builder.AddComponentParameter(170, "OpcioImpresio", Controller.OpcioImpresioSel);
        builder.CloseComponent();
    }
}
