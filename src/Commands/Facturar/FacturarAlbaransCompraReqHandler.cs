/*
 * Invoices a set of purchase delivery notes as one MediatR request. Handle passes the request to
 * the base executor at ReadCommitted isolation, and the executor calls MainHandleAsync with a
 * context and transaction. MainHandleAsync validates the request, calls the invoicing service and
 * keeps its integer result in DbIResult. The overrides below let the base class build the success
 * or failure response and its translated message, and the failure response reads that shared
 * field.
 */
using Dotnetsvcs.DbCtx.Abstractions;
using Dotnetsvcs.DbCtx.Abstractions.Transactions;
using FluentValidation;
using MediatR;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using MyApp.Application.Features.AlbaraCompraFeatures.Services;
using MyApp.Application.Infrastructure;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;
using MyApp.FacturesCompra.StdGridPlugin.Data.Requests;
using MyApp.FacturesCompra.StdGridPlugin.Data.Responses;
using MyApp.FacturesCompra.StdGridPlugin.Infrastructure;
using MyApp.FacturesCompra.StdSharedPlugin.App.Translations;
using System.Data;


namespace MyApp.FacturesCompra.StdGridPlugin.Commands.Facturar;
internal class FacturarAlbaransCompraReqHandler : FacturarReqHandlerBase<AlbaraCompra,
    FacturarAlbaransCompraReq, FacturarAlbaransCompraRes>, IRequestHandler<FacturarAlbaransCompraReq, Result<FacturarAlbaransCompraRes>> {
	private ILogger<FacturarAlbaransCompraReqHandler> _logger;
	private IStringLocalizer<FacturesCompraTranslation> _myTrad;
	private IValidator<FacturarAlbaransCompraReq> _validator;
	private IFacturarAlbaransCompraSvc _facturarAlbaransCompraSvc;


	public FacturarAlbaransCompraReqHandler(IDbCtxWrapperFactory dbCtxWrapperFactory,
		ILogger<FacturarAlbaransCompraReqHandler> logger,
		IStringLocalizer<FacturesCompraTranslation> trad,
		IValidator<FacturarAlbaransCompraReq> validator,
		IFacturarAlbaransCompraSvc facturarAlbaransCompraSvc) : base(dbCtxWrapperFactory) {
		_logger = logger ?? throw new ArgumentNullException("Logger not injected!");
		_myTrad = trad ?? throw new ArgumentNullException("Trad not injected!");
		_validator = validator ?? throw new ArgumentNullException("Validator not injected!");
		_facturarAlbaransCompraSvc = facturarAlbaransCompraSvc ?? throw new ArgumentNullException("FacturarSvc not injected!");

		// Handle hands this delegate to ExecuteHandlerAsync, so it must be set before any request
		// is handled.
		MainHandleDelegate = MainHandleAsync;
		MethodInvoker = nameof(FacturarAlbaransCompraReqHandler);
	}


	public async Task<Result<FacturarAlbaransCompraRes>> Handle(FacturarAlbaransCompraReq req, CancellationToken cancellationToken) {
		// ReadCommitted means the work only sees data that other transactions have already
		// committed.
		return await ExecuteHandlerAsync(req, IsolationLevel.ReadCommitted, MainHandleDelegate, cancellationToken);
	}


	public async Task<Result<FacturarAlbaransCompraRes>> MainHandleAsync(FacturarAlbaransCompraReq req, IDbCtxWrapper ctx,
		ITxWrapper tx, CancellationToken cancellationToken) {
		/**** PREVALIDATE REQUEST *****/
		var validationResult = await _validator.ValidateAsync(req);
		// An invalid request fails with -1 before the service runs, so no invoicing is attempted.
		if (!validationResult.IsValid) {
			return await FailedResponseAsync(-1);
		}

		// The service result is kept in a field because CreateFailedResponse reads it later for
		// the response code.
		DbIResult = await _facturarAlbaransCompraSvc.DoAsync(req.CodiEmpresa, req.CodiCanal,
			req.CodiSerie, req.CodiExercici,req.DataFacturacio, req.DataComptable, req.KeyDocs, cancellationToken);

		// IsDbSuccess decides from the service's integer code whether the call counts as a
		// success.
		if (IsDbSuccess(DbIResult)) {
			return await SuccedResponseAsync();
		}
		return await FailedResponseAsync(DbIResult);
	}


	/// <summary>
	/// Success always returns code 1, whatever the service returned.
	/// </summary>
	public override FacturarAlbaransCompraRes CreateSuccedResponse(string message) => new() { ResultCode = 1, ResultMessage = message };

	/// <summary>
	/// The code comes from the DbIResult field, which FailedResponseAsync sets to the code it is given.
	/// </summary>
	public override FacturarAlbaransCompraRes CreateFailedResponse(string message) => new() { ResultCode = DbIResult, ResultMessage = message };

	/// <summary>
	/// The result code is first mapped to a message key, and that key is then looked up in the
	/// module's translations.
	/// </summary>
	public override string GetTranslation(int dbResult) => _myTrad[DbMessages.DbResultsMap.GetDbMessageMap(dbResult)];
	
	public override void LogError(Exception ex, string message) {
		_logger.LogError(ex, message);
	}
}
