/*
 * The type-inference helpers that the Razor compiler writes beside the render code of
 * EmisioFacturesCompra: each opens its component with the given type arguments and adds its
 * arguments under the components' parameter names.
 */
#pragma warning disable ASP0006

namespace __Blazor.MyApp.FacturesCompra.StdGridPlugin.Components.EmisioFacturesCompra
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq.Expressions;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Rendering;
    using global::MyApp.BlazorComponents;
    using global::DevExpress.Blazor;

    /// <summary>
    /// Each method lets the render code open a generic component without naming its type arguments.
    /// C# infers TData, TValue or T from the typed arguments, and every seq value is passed
    /// straight through as the calling render code's frame sequence number.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// TData comes from Data, and TValue from Value, ValueChanged and ValueExpression, which
        /// must agree. For example, a List&lt;SerieMinimalRes&gt; as Data with a string Value opens
        /// AdsComboBox&lt;SerieMinimalRes, string&gt;.
        /// </summary>
        public static void CreateAdsComboBox_0<TData, TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, IEnumerable<TData> __arg1, int __seq2, EventCallback<bool> __arg2, int __seq3, string __arg3, int __seq4, TValue __arg4, int __seq5, EventCallback<TValue> __arg5, int __seq6, Expression<Func<TValue>> __arg6, int __seq7, RenderFragment __arg7)
        {
            __builder.OpenComponent<AdsComboBox<TData, TValue>>(seq);
            // The id and the Columns fragment go in through AddAttribute, while the other values
            // use AddComponentParameter. All of them must sit between OpenComponent and
            // CloseComponent, because RenderTreeBuilder accepts attributes only directly after
            // their open frame.
            __builder.AddAttribute(__seq0, "id", __arg0);
            __builder.AddComponentParameter(__seq1, "Data", __arg1);
            __builder.AddComponentParameter(__seq2, "DropDownVisibleChanged", __arg2);
            __builder.AddComponentParameter(__seq3, "TextFormatString", __arg3);
            __builder.AddComponentParameter(__seq4, "Value", __arg4);
            __builder.AddComponentParameter(__seq5, "ValueChanged", __arg5);
            __builder.AddComponentParameter(__seq6, "ValueExpression", __arg6);
            __builder.AddAttribute(__seq7, "Columns", __arg7);
            __builder.CloseComponent();
        }

        /// <summary>
        /// This is a second call site with the same argument shapes. It forwards everything to
        /// CreateAdsComboBox_0 unchanged, so both render the same way.
        /// </summary>
        public static void CreateAdsComboBox_1<TData, TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, IEnumerable<TData> __arg1, int __seq2, EventCallback<bool> __arg2, int __seq3, string __arg3, int __seq4, TValue __arg4, int __seq5, EventCallback<TValue> __arg5, int __seq6, Expression<Func<TValue>> __arg6, int __seq7, RenderFragment __arg7)
            => CreateAdsComboBox_0(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7);

        /// <summary>
        /// The string argument is the editor's id.
        /// </summary>
        public static void CreateAdsDateEdit_2<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3)
            => CreateAdsDateEdit(__builder, seq, __seq0, "id", __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        /// <summary>
        /// This does the same as CreateAdsDateEdit_2: the object argument is stored under the name
        /// id.
        /// </summary>
        public static void CreateAdsDateEdit_3<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3)
            => CreateAdsDateEdit(__builder, seq, __seq0, "id", __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        /// <summary>
        /// The string argument is the editor's display format.
        /// </summary>
        public static void CreateAdsDateEdit_4<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3)
            => CreateAdsDateEdit(__builder, seq, __seq0, "DisplayFormat", __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        /// <summary>
        /// This does the same as CreateAdsDateEdit_4; the string widens to the object parameter of
        /// the shared builder.
        /// </summary>
        public static void CreateAdsDateEdit_5<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3)
            => CreateAdsDateEdit(__builder, seq, __seq0, "DisplayFormat", __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3);

        /// <summary>
        /// This is the shared body of the four date-edit helpers. __name0 picks which attribute the
        /// first value fills, id or DisplayFormat. TValue is inferred from Value, so a DateTime
        /// value opens AdsDateEdit&lt;DateTime&gt;.
        /// </summary>
        private static void CreateAdsDateEdit<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __name0, object __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3)
        {
            __builder.OpenComponent<AdsDateEdit<TValue>>(seq);
            // Only one of id or DisplayFormat is set per call; the other stays unset on the
            // component.
            __builder.AddAttribute(__seq0, __name0, __arg0);
            __builder.AddComponentParameter(__seq1, "Value", __arg1);
            __builder.AddComponentParameter(__seq2, "ValueChanged", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueExpression", __arg3);
            __builder.CloseComponent();
        }

        /// <summary>
        /// T is taken from the Checked value, so a bool gives AdsCheckBox&lt;bool&gt; and a bool?
        /// gives AdsCheckBox&lt;bool?&gt;. CheckedChanged and CheckedExpression must carry the same
        /// T.
        /// </summary>
        public static void CreateAdsCheckBox_6<T>(RenderTreeBuilder __builder, int seq, int __seq0, T __arg0, int __seq1, EventCallback<T> __arg1, int __seq2, Expression<Func<T>> __arg2)
        {
            __builder.OpenComponent<AdsCheckBox<T>>(seq);
            __builder.AddComponentParameter(__seq0, "Checked", __arg0);
            __builder.AddComponentParameter(__seq1, "CheckedChanged", __arg1);
            __builder.AddComponentParameter(__seq2, "CheckedExpression", __arg2);
            __builder.CloseComponent();
        }

        /// <summary>
        /// This follows the combo-box pattern without the id, drop-down callback, format or
        /// columns: Data fixes TData and Value fixes TValue of the radio group.
        /// </summary>
        public static void CreateDxRadioGroup_7<TData, TValue>(RenderTreeBuilder __builder, int seq, int __seq0, IEnumerable<TData> __arg0, int __seq1, TValue __arg1, int __seq2, EventCallback<TValue> __arg2, int __seq3, Expression<Func<TValue>> __arg3)
        {
            __builder.OpenComponent<DxRadioGroup<TData, TValue>>(seq);
            __builder.AddComponentParameter(__seq0, "Data", __arg0);
            __builder.AddComponentParameter(__seq1, "Value", __arg1);
            __builder.AddComponentParameter(__seq2, "ValueChanged", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueExpression", __arg3);
            __builder.CloseComponent();
        }
    }
}
