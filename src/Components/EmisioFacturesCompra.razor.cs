/*
 * Renders the purchase-invoicing screen as a tree of DevExpress components whose values and
 * handlers all live on Controller, apart from GetReportAsync. Three top-level blocks are emitted
 * in order. The first is a loading panel around the filter form and the delivery-note grid. The
 * second is a confirmation popup for the invoicing dates and report options. The third is a report
 * popup that hosts a document viewer. Filter fields, grid selection and popup inputs are two-way
 * bound to Controller.FilterDto and other Controller properties, and buttons and popup choices
 * call Controller's async handlers. Every event callback is created with this component as its
 * receiver, so each user action is followed by a re-render that re-reads Controller state such as
 * the loading flag, button enablement and popup visibility.
 */
using DevExpress.Blazor;
using Dotnetsvcs.DbCtx.Abstractions;
using MyApp.Common.Enums;

namespace MyApp.FacturesCompra.StdGridPlugin.Components;

/// <summary>
/// Derives from EmisioFacturesCompraBase, which supplies the Controller property and the
/// GetReportAsync method used below; this class contributes only the render logic that binds those
/// members to components.
/// </summary>
public class EmisioFacturesCompra : EmisioFacturesCompraBase
{
    /// <summary>
    /// Called by the Blazor renderer on every render of the component. The first integer in each
    /// builder call is a sequence number that the renderer's diff uses to match frames between
    /// renders. These numbers must stay literal constants that rise in source order. A newly added
    /// element needs its own unused number rather than a computed one, or the diff can mismatch or
    /// needlessly rebuild subtrees.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // With no Controller, nothing at all is emitted, so the screen stays blank until
        // Controller is assigned. The check covers all three blocks, and every line inside
        // dereferences Controller without checking it again.
        if (Controller != null)
        {
            // The loading panel wraps the whole filter form and grid and shows its overlay while
            // Controller.IsLoadingGrid is true. Because the flag is read at render time, the
            // overlay only appears or disappears on a re-render after the flag changes.
            __builder.OpenComponent<DevExpress.Blazor.DxLoadingPanel>(0);
            __builder.AddComponentParameter(1, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Controller.IsLoadingGrid));
            __builder.AddComponentParameter(2, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Controller.BuscarTrad("Carregant...")));
            // Utility classes give the panel full width, three-quarter height and a top margin,
            // which bounds the area the overlay covers.
            __builder.AddComponentParameter(3, "CssClass", "w-100 h-75 mt-2");
            __builder.AddAttribute(4, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                // EditForm builds its EditContext around Controller.FilterDto. The value
                // expressions passed to the filter editors below must point into this same object
                // for field state and validation messages to line up. Replacing FilterDto with a
                // new instance makes EditForm create a fresh EditContext.
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(5);
                __builder2.AddComponentParameter(6, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>((Controller.FilterDto)));
                __builder2.AddAttribute(7, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((FormContext) => (__builder3) =>
                {
                    // Vertical caption position puts each caption above its editor. The ColSpanMd
                    // values below count against a 12-column row at medium width and up.
                    __builder3.OpenComponent<DevExpress.Blazor.DxFormLayout>(8);
                    __builder3.AddComponentParameter(9, "CaptionPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.CaptionPosition>((DevExpress.Blazor.CaptionPosition.Vertical)));
                    __builder3.AddComponentParameter(10, "CssClass", "w-100");
                    __builder3.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder4) =>
                    {
                        // The filter group spans all 12 columns, so it always takes a full row
                        // above the grid item.
                        __builder4.OpenComponent<DevExpress.Blazor.DxFormLayoutGroup>(12);
                        __builder4.AddComponentParameter(13, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                        // The header template replaces the group's default caption with a padded,
                        // bottom-bordered div holding the emphasised text from
                        // Controller.BuscarTrad.
                        __builder4.AddAttribute(14, "HeaderTemplate", (Microsoft.AspNetCore.Components.RenderFragment<DevExpress.Blazor.IFormLayoutGroupInfo>)((context) => (__builder5) =>
                        {
                            __builder5.OpenElement(15, "div");
                            __builder5.AddAttribute(16, "class", "p-2 border-bottom");
                            __builder5.OpenElement(17, "em");
                            __builder5.AddContent(18, Controller.BuscarTrad("Filtre"));
                            __builder5.CloseElement();
                            __builder5.CloseElement();
                        }));
                        __builder4.AddAttribute(19, "Items", (Microsoft.AspNetCore.Components.RenderFragment)((__builder5) =>
                        {
                            // The filter row spans 2+2+1+1+2 = 8 of the 12 columns (series,
                            // supplier, two dates and the button pair), leaving 4 columns empty.
                            // Widening any item by more than those 4 pushes the following items
                            // onto a new line.
                            __builder5.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(20);
                            __builder5.AddComponentParameter(21, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Sèrie")));
                            __builder5.AddComponentParameter(22, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
                            // The required-caption class only styles the caption text. Nothing in
                            // this render code enforces that a series is chosen.
                            __builder5.AddComponentParameter(23, "CaptionCssClass", "required-caption");
                            __builder5.AddAttribute(24, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder6) =>
                            {
                                // Series combo: it lists Controller.SeriesDataSource and calls
                                // Controller.OnDropDownSerieVisibleChangedAsync with the new
                                // dropdown visibility flag. It two-way binds FilterDto.Serie
                                // through a setter callback plus a value expression that the
                                // EditContext uses to identify the field. Both type arguments are
                                // SerieMinimalRes, so the bound value is one of the listed items
                                // itself rather than a key.
                                __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateAdsComboBox_0<MyApp.Application.Features.SerieFeatures.Projections.SerieMinimalRes, MyApp.Application.Features.SerieFeatures.Projections.SerieMinimalRes>(__builder6, 25, 26, "serie_combobox", 27, Controller.SeriesDataSource, 28, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (value) => Controller.OnDropDownSerieVisibleChangedAsync(value)), 29, "{0} {1}", 30, Controller.FilterDto.Serie, 31, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Application.Features.SerieFeatures.Projections.SerieMinimalRes>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.FilterDto.Serie = __value, Controller.FilterDto.Serie)), 32, () => Controller.FilterDto.Serie, 33, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                {
                                    // The FieldName strings CodiSerie and NomSerie are resolved
                                    // against SerieMinimalRes by name and are not checked at build
                                    // time, so a renamed property must also be renamed here.
                                    __builder7.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(34);
                                    __builder7.AddComponentParameter(35, "FieldName", "CodiSerie");
                                    __builder7.AddComponentParameter(36, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Codi")));
                                    __builder7.CloseComponent();
                                    // Literal whitespace between the two column components keeps
                                    // the spacing of the markup; it carries no behaviour.
                                    __builder7.AddMarkupContent(37, "\r\n                                ");
                                    __builder7.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(38);
                                    __builder7.AddComponentParameter(39, "FieldName", "NomSerie");
                                    __builder7.AddComponentParameter(40, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Descripció")));
                                    __builder7.CloseComponent();
                                }));
                            }));
                            __builder5.CloseComponent();

                            __builder5.AddMarkupContent(41, "\r\n\r\n                        ");

                            __builder5.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(42);
                            __builder5.AddComponentParameter(43, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Proveïdor")));
                            __builder5.AddComponentParameter(44, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
                            __builder5.AddComponentParameter(45, "CaptionCssClass", "required-caption");
                            __builder5.AddAttribute(46, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder6) =>
                            {
                                // Supplier combo, built like the series combo: the data comes from
                                // Controller.ProveidorsDataSource, dropdown visibility changes go
                                // to Controller.OnDropDownProveidorVisibleChangedAsync, and the
                                // value is bound to FilterDto.Proveidor as a ProveidorMinimalRes
                                // item.
                                __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateAdsComboBox_1<MyApp.Application.Features.ProveidorFeatures.Projections.ProveidorMinimalRes, MyApp.Application.Features.ProveidorFeatures.Projections.ProveidorMinimalRes>(__builder6, 47, 48, "proveidor_combobox", 49, Controller.ProveidorsDataSource, 50, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, (value) => Controller.OnDropDownProveidorVisibleChangedAsync(value)), 51, "{0} {1}", 52, Controller.FilterDto.Proveidor, 53, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Application.Features.ProveidorFeatures.Projections.ProveidorMinimalRes>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.FilterDto.Proveidor = __value, Controller.FilterDto.Proveidor)), 54, () => Controller.FilterDto.Proveidor, 55, (Microsoft.AspNetCore.Components.RenderFragment)((__builder7) =>
                                {
                                    __builder7.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(56);
                                    __builder7.AddComponentParameter(57, "FieldName", "CodiProveidor");
                                    __builder7.AddComponentParameter(58, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Codi")));
                                    __builder7.CloseComponent();
                                    __builder7.AddMarkupContent(59, "\r\n                                ");
                                    __builder7.OpenComponent<DevExpress.Blazor.DxListEditorColumn>(60);
                                    // The description column binds NomFiscal, the same field the
                                    // grid's name column shows, while the code column uses
                                    // CodiProveidor, which the grid's supplier column also shows.
                                    __builder7.AddComponentParameter(61, "FieldName", "NomFiscal");
                                    __builder7.AddComponentParameter(62, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Descripció")));
                                    __builder7.CloseComponent();
                                }));
                            }));
                            __builder5.CloseComponent();

                            __builder5.AddMarkupContent(63, "\r\n\r\n                        ");

                            __builder5.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(64);
                            __builder5.AddComponentParameter(65, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("De data")));
                            __builder5.AddComponentParameter(66, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
                            __builder5.AddAttribute(67, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder6) =>
                            {
                                // Start date bound to FilterDto.DataIni as a non-nullable
                                // DateTime, so this editor always leaves some date in the field
                                // and has no unset state. The string before the value identifies
                                // the editor, like the combo identifiers above.
                                __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateAdsDateEdit_2<System.DateTime>(__builder6, 68, 69, "dedata_dateedit", 70, Controller.FilterDto.DataIni, 71, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.FilterDto.DataIni = __value, Controller.FilterDto.DataIni)), 72, () => Controller.FilterDto.DataIni);
                            }));
                            __builder5.CloseComponent();

                            __builder5.AddMarkupContent(73, "\r\n\r\n                        ");

                            __builder5.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(74);
                            __builder5.AddComponentParameter(75, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("A data")));
                            __builder5.AddComponentParameter(76, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(1));
                            __builder5.AddAttribute(77, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder6) =>
                            {
                                // End date bound to FilterDto.DataFi in the same way. This render
                                // code sets no ordering between DataIni and DataFi; each editor
                                // writes its own field independently.
                                __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateAdsDateEdit_3<System.DateTime>(__builder6, 78, 79, "adata_dateedit", 80, Controller.FilterDto.DataFi, 81, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.FilterDto.DataFi = __value, Controller.FilterDto.DataFi)), 82, () => Controller.FilterDto.DataFi);
                            }));
                            __builder5.CloseComponent();

                            __builder5.AddMarkupContent(83, "\r\n\r\n                        ");

                            // An empty caption gives the button item no label text, unlike the
                            // captioned filter items beside it.
                            __builder5.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(84);
                            __builder5.AddComponentParameter(85, "Caption", "");
                            __builder5.AddComponentParameter(86, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
                            __builder5.AddAttribute(87, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder6) =>
                            {
                                // Search calls Controller.InitGridAsync with the click's
                                // MouseEventArgs. The grid re-reads Controller.DataSource on the
                                // re-render that follows the handler, so whatever the handler
                                // leaves there is what is shown.
                                __builder6.OpenComponent<DevExpress.Blazor.DxButton>(88);
                                __builder6.AddComponentParameter(89, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Buscar")));
                                __builder6.AddComponentParameter(90, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Controller.InitGridAsync)));
                                __builder6.CloseComponent();
                                // The whitespace markup between the two buttons renders as a space
                                // that separates them.
                                __builder6.AddMarkupContent(91, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxButton>(92);
                                __builder6.AddComponentParameter(93, "Text", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Facturar")));
                                // Enabled is recomputed from Controller.GetIsFacturarButtonEnabled
                                // on every render. A change in grid selection triggers a re-render
                                // through the selection callback, which re-evaluates this button.
                                __builder6.AddComponentParameter(94, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Controller.GetIsFacturarButtonEnabled()));
                                // Invoice calls Controller.FacturarModelAsync. The confirmation
                                // popup further down appears only when
                                // Controller.IsFacturarPopupVisible reads true on a later render.
                                __builder6.AddComponentParameter(95, "Click", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, Controller.FacturarModelAsync)));
                                __builder6.CloseComponent();
                            }));
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();

                        __builder4.AddMarkupContent(96, "\r\n\r\n                ");

                        // The grid item spans all 12 columns, so it always starts on its own row
                        // below the filter group.
                        __builder4.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(97);
                        __builder4.AddComponentParameter(98, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                        __builder4.AddComponentParameter(99, "Caption", "");
                        __builder4.AddAttribute(100, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder5) =>
                        {
                            __builder5.OpenComponent<MyApp.BlazorComponents.AdsGrid>(101);
                            // Data is bound one-way to Controller.DataSource, and KeyFieldNames
                            // tells the grid which fields identify a row. Both are re-read on
                            // every render, so swapping the data source takes effect at the next
                            // re-render.
                            __builder5.AddComponentParameter(102, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object?>(Controller.DataSource));
                            __builder5.AddComponentParameter(103, "KeyFieldNames", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IReadOnlyList<string>?>(Controller.KeyFieldNames));
                            // Selection is two-way bound to Controller.SelAlbarans as
                            // IReadOnlyList<object>. The grid hands back the whole list of
                            // selected row objects on each change, so code reading SelAlbarans
                            // must cast the items to the row type.
                            __builder5.AddComponentParameter(104, "SelectedDataItems", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IReadOnlyList<object>?>(Controller.SelAlbarans));
                            __builder5.AddComponentParameter(105, "SelectedDataItemsChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.Collections.Generic.IReadOnlyList<object>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.Collections.Generic.IReadOnlyList<object>>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.SelAlbarans = __value, Controller.SelAlbarans))));
                            __builder5.AddAttribute(106, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder6) =>
                            {
                                // The checkbox selection column comes first, at a fixed 80px.
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridSelectionColumn>(107);
                                __builder6.AddComponentParameter(108, "Width", "80px");
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(109, "\r\n                            ");
                                // CodiAlbara carries SortIndex 0 with descending order, which
                                // makes it the primary sort when the grid first shows, so rows
                                // start in descending CodiAlbara order until the user sorts
                                // otherwise.
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(110);
                                __builder6.AddComponentParameter(111, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Nº Albara")));
                                __builder6.AddComponentParameter(112, "FieldName", "CodiAlbara");
                                __builder6.AddComponentParameter(113, "Width", "100px");
                                __builder6.AddComponentParameter(114, "SortIndex", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(0));
                                __builder6.AddComponentParameter(115, "SortOrder", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.GridColumnSortOrder>((DevExpress.Blazor.GridColumnSortOrder.Descending)));
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(116, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(117);
                                __builder6.AddComponentParameter(118, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Data")));
                                __builder6.AddComponentParameter(119, "FieldName", "Data");
                                __builder6.AddComponentParameter(120, "Width", "85px");
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(121, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(122);
                                __builder6.AddComponentParameter(123, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Magatzem")));
                                __builder6.AddComponentParameter(124, "FieldName", "CodiMagatzem");
                                __builder6.AddComponentParameter(125, "Width", "110px");
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(126, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(127);
                                __builder6.AddComponentParameter(128, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Proveidor")));
                                __builder6.AddComponentParameter(129, "FieldName", "CodiProveidor");
                                __builder6.AddComponentParameter(130, "Width", "100px");
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(131, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(132);
                                __builder6.AddComponentParameter(133, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Nom")));
                                __builder6.AddComponentParameter(134, "FieldName", "NomFiscal");
                                // The name column takes 100%, so it absorbs whatever width remains
                                // after the fixed columns: 80+100+85+110+100+110+110+110 = 805px.
                                // On a viewport narrower than that, the name column is the one
                                // that gets squeezed.
                                __builder6.AddComponentParameter(135, "Width", "100%");
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(136, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(137);
                                __builder6.AddComponentParameter(138, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Referència")));
                                __builder6.AddComponentParameter(139, "FieldName", "Referencia");
                                __builder6.AddComponentParameter(140, "Width", "110px");
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(141, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(142);
                                __builder6.AddComponentParameter(143, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Total")));
                                // The total column binds ImportTotalAmbMask, so the grid displays
                                // exactly what that property returns rather than formatting an
                                // amount itself.
                                __builder6.AddComponentParameter(144, "FieldName", "ImportTotalAmbMask");
                                __builder6.AddComponentParameter(145, "Width", "110px");
                                __builder6.CloseComponent();
                                __builder6.AddMarkupContent(146, "\r\n                            ");
                                __builder6.OpenComponent<DevExpress.Blazor.DxGridDataColumn>(147);
                                __builder6.AddComponentParameter(148, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Moneda")));
                                __builder6.AddComponentParameter(149, "FieldName", "CodiMoneda");
                                __builder6.AddComponentParameter(150, "Width", "110px");
                                __builder6.CloseComponent();
                            }));
                            // The reference capture runs after the grid has rendered.
                            // Controller.GridRef is therefore unset before the first render
                            // completes, and it is reassigned if the grid instance is recreated.
                            __builder5.AddComponentReferenceCapture(151, __value => Controller.GridRef = (MyApp.BlazorComponents.AdsGrid)__value);
                            __builder5.CloseComponent();
                        }));
                        __builder4.CloseComponent();
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();

            // Confirmation popup. Visible is passed one-way from Controller.IsFacturarPopupVisible
            // with no change callback, so this component only shows or hides it according to what
            // the controller's handlers set.
            __builder.OpenComponent<MyApp.BlazorComponents.DialogsWindows.AdsMessagePopup>(152);
            __builder.AddComponentParameter(153, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Controller.IsFacturarPopupVisible));
            __builder.AddComponentParameter(154, "Width", "250px");
            __builder.AddComponentParameter(155, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Controller.BuscarTrad("Facturar")));
            __builder.AddComponentParameter(156, "PrimaryText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Controller.BuscarTrad("Si")));
            __builder.AddComponentParameter(157, "SecondaryText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Controller.BuscarTrad("No")));
            // Yes and No map to Controller.OnAcceptFacturarAsync and
            // Controller.OnRejectFacturarAsync. Each receives the bool supplied by the popup, and
            // each is followed by a re-render of this component.
            __builder.AddComponentParameter(158, "OnClickPrimary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Controller.OnAcceptFacturarAsync)));
            __builder.AddComponentParameter(159, "OnClickSecondary", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<bool>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Controller.OnRejectFacturarAsync)));
            __builder.AddAttribute(160, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<DevExpress.Blazor.DxFormLayout>(161);
                __builder2.AddComponentParameter(162, "CaptionPosition", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DevExpress.Blazor.CaptionPosition>((DevExpress.Blazor.CaptionPosition.Vertical)));
                __builder2.AddComponentParameter(163, "CssClass", "w-100");
                __builder2.AddAttribute(164, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(165);
                    // The invoicing-date caption is marked required by styling only, like the
                    // filter captions.
                    __builder3.AddComponentParameter(166, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Sel. data de facturació")));
                    __builder3.AddComponentParameter(167, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                    __builder3.AddComponentParameter(168, "CaptionCssClass", "required-caption");
                    __builder3.AddAttribute(169, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                    {
                        // Bound to Controller.DataFacturacio as a non-nullable DateTime, with a
                        // day/month/four-digit-year pattern passed alongside it.
                        __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateAdsDateEdit_4<System.DateTime>(__builder4, 170, 171, "dd/MM/yyyy", 172, Controller.DataFacturacio, 173, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.DataFacturacio = __value, Controller.DataFacturacio)), 174, () => Controller.DataFacturacio);
                    }));
                    __builder3.CloseComponent();

                    __builder3.AddMarkupContent(175, "\r\n            ");

                    __builder3.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(176);
                    __builder3.AddComponentParameter(177, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Sel. data comptable")));
                    __builder3.AddComponentParameter(178, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                    __builder3.AddComponentParameter(179, "CaptionCssClass", "required-caption");
                    __builder3.AddAttribute(180, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                    {
                        // Bound to Controller.DataComptable in the same way. The two popup dates
                        // are separate properties, and nothing here copies one into the other.
                        __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateAdsDateEdit_5<System.DateTime>(__builder4, 181, 182, "dd/MM/yyyy", 183, Controller.DataComptable, 184, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.DataComptable = __value, Controller.DataComptable)), 185, () => Controller.DataComptable);
                    }));
                    __builder3.CloseComponent();

                    __builder3.AddMarkupContent(186, "\r\n            ");

                    __builder3.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(187);
                    __builder3.AddComponentParameter(188, "Caption", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Controller.BuscarTrad("Mostrar factura")));
                    __builder3.AddComponentParameter(189, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                    __builder3.AddAttribute(190, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                    {
                        // Bound to Controller.MostrarReportFactura. Toggling it re-renders the
                        // popup, which adds or removes the print-mode radio group just below.
                        __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateAdsCheckBox_6<bool>(__builder4, 191, 192, Controller.MostrarReportFactura, 193, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.MostrarReportFactura = __value, Controller.MostrarReportFactura)), 194, () => Controller.MostrarReportFactura);
                    }));
                    __builder3.CloseComponent();

                    // When MostrarReportFactura is false, the radio group leaves the tree, but
                    // Controller.OpcioImpresioSel keeps its last value and is still passed to the
                    // report viewer further down. The sequence numbers inside this branch are
                    // fixed, so the diff can restore the group cleanly when it returns.
                    if (Controller.MostrarReportFactura)
                    {
                        __builder3.OpenComponent<MyApp.BlazorComponents.AdsFormLayoutItem>(195);
                        __builder3.AddComponentParameter(196, "Caption", "");
                        __builder3.AddComponentParameter(197, "ColSpanMd", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12));
                        __builder3.AddAttribute(198, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<object>)((context) => (__builder4) =>
                        {
                            // The radio group lists Controller.OpcionsImpresio and binds
                            // Controller.OpcioImpresioSel. Both type arguments are
                            // TipusImpresioEnum, so the items and the selection are enum values
                            // themselves.
                            __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra.TypeInference.CreateDxRadioGroup_7<MyApp.Common.Enums.TipusImpresioEnum, MyApp.Common.Enums.TipusImpresioEnum>(__builder4, 199, 200, Controller.OpcionsImpresio, 201, Controller.OpcioImpresioSel, 202, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<MyApp.Common.Enums.TipusImpresioEnum>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => Controller.OpcioImpresioSel = __value, Controller.OpcioImpresioSel)), 203, () => Controller.OpcioImpresioSel);
                        }));
                        __builder3.CloseComponent();
                    }
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();

            // Report popup, shown while Controller.IsReportPopupVisible is true. It is always in
            // the tree, and only its Visible parameter changes.
            __builder.OpenComponent<MyApp.BlazorComponents.DialogsWindows.AdsReportPopup>(204);
            __builder.AddComponentParameter(205, "Visible", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Controller.IsReportPopupVisible));
            // OnClosed is passed as a plain Func<Task> rather than an EventCallback. Invoking
            // Controller.OnTancarReportAsync therefore does not by itself schedule a re-render of
            // this component.
            __builder.AddComponentParameter(206, "OnClosed", (System.Func<System.Threading.Tasks.Task>)(Controller.OnTancarReportAsync));
            __builder.AddAttribute(207, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.OpenComponent<MyApp.BlazorComponents.Reports.DocumentReportViewer>(208);
                // The viewer obtains its XtraReport by calling GetReportAsync from the base class,
                // so the report is produced when the viewer asks for it, not during this render.
                // OpcioImpresio passes along the current Controller.OpcioImpresioSel.
                __builder2.AddComponentParameter(209, "OnGetReportAsync", (System.Func<System.Threading.Tasks.Task<DevExpress.XtraReports.UI.XtraReport>>)(GetReportAsync));
                __builder2.AddComponentParameter(210, "OpcioImpresio", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MyApp.Common.Enums.TipusImpresioEnum>(Controller.OpcioImpresioSel));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
    }
}
