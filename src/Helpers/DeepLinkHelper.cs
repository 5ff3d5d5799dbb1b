/*
 * Routes a deep link, given as a view model type plus string parameters, to a navigation call
 * whose argument depends on the target. Document and payment screens get a model built from the
 * parameters, and benefits and inbox screens get a code or a deferred message loader. The policy
 * screen gets a parsed flag. Any other type, or one whose expected key is absent, navigates with
 * no argument. A TaskCompletionSource holds WaitForAppToInitialise callers until
 * SetAppHasInitilised signals that startup is done.
 */
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;

namespace MobileHealthFund.Web.Helpers
{
    public class DeepLinkHelper : IDeepLinkHelper
    {
        /// <summary>
        /// Created once per helper. TrySetResult completes it on the first call, and later calls to
        /// SetAppHasInitilised do nothing.
        /// </summary>
        TaskCompletionSource _tcs;
        IMvxNavigationService _navigationService;
        IDataService _dataService;

        public DeepLinkHelper(IMvxNavigationService navigationService, IDataService dataService)
        {
            _navigationService = navigationService;
            _dataService = dataService;
            _tcs = new TaskCompletionSource();
        }

        public MvvmCross.ViewModels.MvxViewModelInstanceRequest CreateViewModelRequest(ViewModelNavigationParameters viewModelNavigationParameters)
        {
            return null;
        }

        public async Task NavigationToDeeplink(ViewModelNavigationParameters viewModelNavigationParameters)
        {
            // Branches are tested in order, so an inbox link carrying both messageid and typecode
            // is resolved by message id alone.
            if (viewModelNavigationParameters.ViewModelType == typeof(DocumentIntroViewModel) ||
                viewModelNavigationParameters.ViewModelType == typeof(DocumentSelectionViewModel))
            {
                var documentSubmission = GetDocumentSubmissionParameter(viewModelNavigationParameters.Parameters);
                await _navigationService.Navigate(viewModelNavigationParameters.ViewModelType, documentSubmission);
            }
            else if (viewModelNavigationParameters.ViewModelType == typeof(PaymentAmountViewModel))
            {
                var paymentModel = GetPaymentModelParameter(viewModelNavigationParameters.Parameters);
                await _navigationService.Navigate(viewModelNavigationParameters.ViewModelType, paymentModel);
            }
            else if (viewModelNavigationParameters.ViewModelType == typeof(BenefitsViewModel) && viewModelNavigationParameters.Parameters.ContainsKey("benefitlimitcode"))
            {
                string benefitLimitCode = viewModelNavigationParameters.Parameters["benefitlimitcode"];
                
                await _navigationService.Navigate(viewModelNavigationParameters.ViewModelType, benefitLimitCode);
            }
            else if (viewModelNavigationParameters.ViewModelType == typeof(PolicyViewModel) && viewModelNavigationParameters.Parameters.ContainsKey("openproductdescription") && bool.TryParse(viewModelNavigationParameters.Parameters["openproductdescription"], out var openProductDescription))
            {
                await _navigationService.Navigate(viewModelNavigationParameters.ViewModelType, openProductDescription);
            }
            else if (viewModelNavigationParameters.ViewModelType == typeof(InboxMessageViewModel) && viewModelNavigationParameters.Parameters.ContainsKey("messageid"))
            {
                string messageId = viewModelNavigationParameters.Parameters["messageid"];
                // A loader is passed instead of a message, so the target screen runs the fetch
                // with its own cancellation token. It returns the first message of the result
                // list, or null when the list is null or empty.
                Func<CancellationToken, Task<InboxMessage>> loadMessage = async ct =>
                {
                    var messages = (await _dataService.GetInboxMessages(null, null, null, messageId, 1, 1, ct, false)).Item1;
                    return messages?.FirstOrDefault();
                };
                await _navigationService.Navigate(viewModelNavigationParameters.ViewModelType, (loadMessage, false));
            }
            else if (viewModelNavigationParameters.ViewModelType == typeof(InboxMessageViewModel) && viewModelNavigationParameters.Parameters.ContainsKey("typecode"))
            {
                string typeCode = viewModelNavigationParameters.Parameters["typecode"];
                Func<CancellationToken, Task<InboxMessage>> loadMessage = async ct =>
                {
                    // Same lookup as the messageid branch, with the type code passed in place of
                    // the message id.
                    var messages = (await _dataService.GetInboxMessages(null, null, typeCode, null, 1, 1, ct, false)).Item1;
                    return messages?.FirstOrDefault();
                };
                await _navigationService.Navigate(viewModelNavigationParameters.ViewModelType, (loadMessage, false));
            }
            else
            {
                await _navigationService.Navigate(viewModelNavigationParameters.ViewModelType);
            }
        }

        public void SetAppHasInitilised()
        {
            _tcs.TrySetResult();
        }

        /// <summary>
        /// Completes at once after SetAppHasInitilised has run; before that, every caller awaits
        /// the same task.
        /// </summary>
        public async Task WaitForAppToInitialise()
        {
            await _tcs.Task;
        }

        /// <summary>
        /// With neither key present the submission stays empty. A documenttype becomes a
        /// DocumentType with only Name set. A reference both fills Reference and sets
        /// SkipReference.
        /// </summary>
        DocumentSubmission GetDocumentSubmissionParameter(IDictionary<string, string> parameters)
        {
            var documentSubmission = new DocumentSubmission();
            if (parameters.ContainsKey("documenttype"))
            {
                documentSubmission.DocumentType = new DocumentType { Name = parameters["documenttype"] };
            }
            if (parameters.ContainsKey("reference"))
            {
                documentSubmission.Reference = parameters["reference"];
                documentSubmission.SkipReference = true;
            }

            return documentSubmission;
        }

        PaymentModel GetPaymentModelParameter(IDictionary<string, string> parameters)
        {
            var paymentModel = new PaymentModel();
            // ShowArrears keeps its default unless isarrears parses as a bool: "True" and "false"
            // parse, but "1" does not.
            if (parameters.ContainsKey("isarrears") && bool.TryParse(parameters["isarrears"], out var arrears))
            {
                paymentModel.ShowArrears = arrears;
            }
            return paymentModel;
        }
    }
}
