/*
 * Rejects an invoicing request whose KeyDocs list is null or empty, and uses the same localized
 * message in both cases.
 */
using FluentValidation;
using Microsoft.Extensions.Localization;
using MyApp.FacturesCompra.StdGridPlugin.Data.Requests;
using MyApp.FacturesCompra.StdSharedPlugin.App.Translations;

namespace MyApp.FacturesCompra.StdGridPlugin.Validators;

public class FacturarAlbaransCompraReqValidator : AbstractValidator<FacturarAlbaransCompraReq>
{
    public FacturarAlbaransCompraReqValidator(
        IStringLocalizer<FacturesCompraTranslation> localizer)
    {
        RuleFor(request => request.KeyDocs)
            .NotNull()
            .WithMessage(x => localizer[
                FacturesCompraTranslation.KeyDocNotNullErrorMsg
            ]);
        
        // The When guard skips this rule for a null list, so reading Count cannot throw, and a
        // null list reports only the NotNull error rather than two.
        RuleFor(request => request.KeyDocs.Count)
            .GreaterThan(0)
            .WithMessage(x => localizer[
                FacturesCompraTranslation.KeyDocNotNullErrorMsg
            ])
            .When(request => request.KeyDocs != null);
    }
}
