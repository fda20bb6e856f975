/*
 * The type the purchase invoicing translations are keyed on. Without resources a key is shown as
 * it is, so each key is the readable Catalan message.
 */
namespace MyApp.FacturesCompra.StdSharedPlugin.App.Translations;

public class FacturesCompraTranslation
{
    public const string KeyDocNotNullErrorMsg = "Cal seleccionar almenys un albarà per facturar";
}
