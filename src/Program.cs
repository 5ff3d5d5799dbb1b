/*
 * Starts the Blazor WebAssembly client and builds its dependency-injection container. Main creates
 * the host, mounts the root App component, and lets configuration override the member API base
 * address. It then calls ConfigureServices and runs the host. ConfigureServices maps the shared
 * view models' platform interfaces (MvvmCross navigation, Xamarin.Essentials, dialogs, media,
 * fingerprint, card scanning) onto browser implementations, registers every view model as
 * transient, and sets up named HttpClients with their message-handler chains. The named clients
 * read the static FundConfiguration URLs when each client is created, so Main must set BaseApiUrl
 * before the host builds or runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Blazored.LocalStorage;
using Blazored.Modal;
using Fusion.MobileHealthFund.Core.Helpers;
using Fusion.MobileHealthFund.Core.Services;
using Fusion.MobileHealthFund.Core.ViewModels;
using Fusion.MobileHealthFund.Core.ViewModels.AddClaim;
using Fusion.MobileHealthFund.Core.ViewModels.Appointments;
using Fusion.MobileHealthFund.Core.ViewModels.ChangePassword;
using Fusion.MobileHealthFund.Core.ViewModels.ClaimsReceipt;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using Fusion.MobileHealthFund.Core.ViewModels.Feedback;
using Fusion.MobileHealthFund.Core.ViewModels.Inbox;
using Fusion.MobileHealthFund.Core.ViewModels.Membership;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople;
using Fusion.MobileHealthFund.Core.ViewModels.Membership.UpdateCover;
using Fusion.MobileHealthFund.Core.ViewModels.Payment;
using Fusion.MobileHealthFund.Core.ViewModels.RebateDeclaration;
using Fusion.MobileHealthFund.Core.ViewModels.ResetPassword;
using Fusion.MobileHealthFund.Core.ViewModels.SignIn;
using Fusion.MobileHealthFund.Core.ViewModels.SubmitDocument;
using Fusion.MobileHealthFund.Core.ViewModels.TaxStatements;
using Fusion.MobileHealthFund.Core.ViewModels.Widgets;
using MobileHealthFund.Web.Helpers;
using MobileHealthFund.Web.Logging;
using MobileHealthFund.Web.Services;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MvvmCross.Navigation;
using Plugin.Fingerprint.Abstractions;
using Plugin.Media.Abstractions;
using Plugin.PayCards;
using Xamarin.Essentials.Interfaces;
using CrashService = MobileHealthFund.Web.Services.CrashService;
using DeviceInfo = MobileHealthFund.Web.Services.DeviceInfo;
using FingerprintService = MobileHealthFund.Web.Services.FingerprintService;
using Media = MobileHealthFund.Web.Services.Media;
using MvxNavigationService = MobileHealthFund.Web.Services.NavigationService;
using UserDialogs = MobileHealthFund.Web.Services.UserDialogs;
using PayCardsRecognizerService = MobileHealthFund.Web.Services.PayCardsRecognizerService;

namespace MobileHealthFund.Web;

/// <summary>
/// Holds the process entry point and the service registration that Main and other callers share.
/// </summary>
public class Program
{
    /// <summary>
    /// Order matters: configuration is read, then services are registered, then the host is built.
    /// Services added after Build are never seen by the container.
    /// </summary>
    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);
        // "#app" is a CSS selector for the host page element that App renders into. If the page
        // has no matching element, the app cannot mount.
        builder.RootComponents.Add<App>("#app");

        // The member API's address comes from wwwroot/appsettings.json where it is set there.
        FundConfiguration.BaseApiUrl = builder.Configuration["FundApi:BaseApiUrl"] ?? FundConfiguration.BaseApiUrl;

        // The builder's parts are passed as a named tuple, so ConfigureServices depends only on
        // these three interfaces and not on WebAssemblyHostBuilder itself.
        ConfigureServices((builder.Services, builder.Logging, builder.HostEnvironment));

        // RunAsync keeps running for the life of the page, so awaiting it keeps Main from
        // returning.
        await builder.Build().RunAsync();
    }

    /// <summary>
    /// The app's service set, given the host builder's parts; the tests build the same set.
    /// </summary>
    public static void ConfigureServices((IServiceCollection Services, ILoggingBuilder Logging, IWebAssemblyHostEnvironment HostEnvironment) builder)
    {
        // AddSingleton adds another ILoggerProvider rather than replacing the existing ones. Every
        // ILogger write therefore also reaches CustomLoggerProvider alongside the default
        // providers.
        builder.Logging.Services.AddSingleton<ILoggerProvider, CustomLoggerProvider>();

        // Registers the local-storage service that browser-backed storage implementations can
        // build on.
        builder.Services.AddBlazoredLocalStorage();
        builder.Services.AddBlazoredModal();

        // A singleton must not take a scoped dependency, and scope validation rejects that when it
        // is enabled. Check a service's lifetime before adding constructor parameters to the
        // singletons below.
        builder.Services.AddSingleton<IMedia, Media>();
        builder.Services.AddSingleton<IAnalyticsService, AnalyticsService>();
        builder.Services.AddSingleton<IAppInfo, AppInfo>();
        builder.Services.AddSingleton<ICrashService, CrashService>();
        builder.Services.AddSingleton<IDeviceInfo, DeviceInfo>();
        builder.Services.AddSingleton<IFingerprint, FingerprintService>();
        builder.Services.AddScoped<IHttpClientService, HttpClientService>();
        // The shared view models navigate through MvvmCross's IMvxNavigationService. Here that
        // interface resolves to the web NavigationService through the alias declared above.
        builder.Services.AddScoped<IMvxNavigationService, MvxNavigationService>();
        builder.Services.AddScoped<IPreferences, Preferences>();
        builder.Services.AddScoped<ISecureStorage, SecureStorage>();
        builder.Services.AddScoped<ISubmittedClaimService, SubmittedClaimService>();
        builder.Services.AddScoped<IUserSettings, UserSettings>();
        builder.Services.AddScoped<IDataService, DataService>();
        builder.Services.AddScoped<IGlobalSettings, GlobalSettings>();
        builder.Services.AddScoped<IUserDialogs, UserDialogs>();
        builder.Services.AddScoped<IPayCardsRecognizerService, PayCardsRecognizerService>();
        // These Xamarin.Essentials interfaces resolve to same-named classes from the imported web
        // namespaces, so the shared view models run unchanged in the browser.
        builder.Services.AddSingleton<IPermissions, Permissions>();
        builder.Services.AddSingleton<IConnectivity, Connectivity>();
        builder.Services.AddSingleton<IVersionTracking, VersionTracking>();
        builder.Services.AddSingleton<IBrowser, Browser>();
        builder.Services.AddSingleton<IEmail, Email>();
        builder.Services.AddSingleton<IPhoneDialer, PhoneDialer>();
        builder.Services.AddSingleton<IClipboard, Clipboard>();
        builder.Services.AddSingleton<ILauncher, Launcher>();
        builder.Services.AddSingleton<ICreditCardHelper, CreditCardHelper>();
        builder.Services.AddSingleton<IFilePicker, FilePicker>();
        builder.Services.AddSingleton<IMediaPicker, MediaPicker>();
        builder.Services.AddScoped<IWebAuthenticator, WebAuthenticator>();
        builder.Services.AddScoped<IDeepLinkHelper, DeepLinkHelper>();
        // Registered by concrete type only, so consumers must inject NavigationHelper itself, not
        // an interface.
        builder.Services.AddScoped<NavigationHelper>();
        builder.Services.AddSingleton<MenuHelper>();
        builder.Services.AddSingleton<PersonIconHelper>();
        builder.Services.AddSingleton<SpecialtyIconHelper>();
        builder.Services.AddSingleton<MemberIconHelper>();
        builder.Services.AddSingleton<ChangeCoverHelper>();
        builder.Services.AddSingleton<AssetHelper>();

        builder.Services.AddScoped<IAuthenticationHelper, AuthenticationHelper>();

        // AddHttpMessageHandler<T> resolves its handler from the container, so each handler used
        // below must be registered here first. IHttpClientFactory resolves handlers in its own
        // handler scope, so these are not the same instances that components receive.
        builder.Services.AddScoped<AuthMessageHandler>();
        builder.Services.AddScoped<CustomHeadersMessageHandler>();
        builder.Services.AddScoped<NoCorsMessageHandler>();

        // Used through IBvmConstructor; callers get BvmConstructor.
        builder.Services.AddScoped<IBvmConstructor, BvmConstructor>();

        // Transient means each resolution builds a fresh view model. State that must outlive one
        // navigation therefore belongs in the scoped or singleton services above, not in a view
        // model.
        builder.Services.AddTransient<SignInViewModel>();
        builder.Services.AddTransient<StartViewModel>();
        builder.Services.AddTransient<RegisterViewModel>();
        builder.Services.AddTransient<RegisterEnterPasswordViewModel>();
        builder.Services.AddTransient<RegisterNoCommunicationViewModel>();
        builder.Services.AddTransient<RegisterPasswordCodeErrorViewModel>();
        builder.Services.AddTransient<RegisterSelectCommunicationViewModel>();
        builder.Services.AddTransient<RegisterSuccessViewModel>();
        builder.Services.AddTransient<SignInViewModel>();
        builder.Services.AddTransient<MFACodeDeliverySelectionViewModel>();
        builder.Services.AddTransient<MFACodeEntryViewModel>();
        builder.Services.AddTransient<MfaNoCommunicationViewModel>();
        builder.Services.AddTransient<MemberSelectionViewModel>();
        builder.Services.AddTransient<RootViewModel>();
        builder.Services.AddTransient<DashboardViewModel>();
        builder.Services.AddTransient<MenuViewModel>();
        builder.Services.AddTransient<MenuSubViewModel>();

        builder.Services.AddTransient<ImagesViewModel>();
        builder.Services.AddTransient<IntroViewModel>();
        builder.Services.AddTransient<ReferenceEntryViewModel>();
        builder.Services.AddTransient<ClaimTypeViewModel>();
        builder.Services.AddTransient<SummaryViewModel>();
        builder.Services.AddTransient<ClaimUpdateBenefitAccountViewModel>();

        builder.Services.AddTransient<PolicyViewModel>();
        builder.Services.AddTransient<CoverSelectionViewModel>();
        builder.Services.AddTransient<AboutYouViewModel>();
        builder.Services.AddTransient<ChooseHospitalCoverViewModel>();
        builder.Services.AddTransient<ChooseExtrasCoverViewModel>();
        builder.Services.AddTransient<EnterStartDateViewModel>();
        builder.Services.AddTransient<UpdateCoverReviewViewModel>();
        builder.Services.AddTransient<UpdateCoverErrorViewModel>();
        builder.Services.AddTransient<ConfirmSwitchCoverViewModel>();
        builder.Services.AddTransient<MembersViewModel>();
        builder.Services.AddTransient<CoverViewModel>();
        builder.Services.AddTransient<CoverSearchViewModel>();
        builder.Services.AddTransient<CoverInfoViewModel>();
        builder.Services.AddTransient<RequestCardViewModel>();
        builder.Services.AddTransient<RequestCardSummaryViewModel>();
        builder.Services.AddTransient<RequestCardSuccessViewModel>();
        builder.Services.AddTransient<BenefitsViewModel>();
        builder.Services.AddTransient<BenefitViewModel>();
        builder.Services.AddTransient<ContactDetailsViewModel>();
        builder.Services.AddTransient<ContributionAccountViewModel>();
        builder.Services.AddTransient<UpdateContributionAccountViewModel>();
        builder.Services.AddTransient<BenefitAccountViewModel>();
        builder.Services.AddTransient<UpdateBenefitAccountViewModel>();
        builder.Services.AddTransient<UpdateContributionFrequencyViewModel>();

        builder.Services.AddTransient<InboxViewModel>();
        builder.Services.AddTransient<BookAnAppointmentViewModel>();
        builder.Services.AddTransient<InboxMessageAttachmentViewModel>();
        builder.Services.AddTransient<InboxMessageViewModel>();
        builder.Services.AddTransient<InboxSearchResultsViewModel>();
        builder.Services.AddTransient<InboxSearchViewModel>();

        builder.Services.AddTransient<ClaimsViewModel>();
        builder.Services.AddTransient<ClaimViewModel>();
        builder.Services.AddTransient<ClaimSearchViewModel>();
        builder.Services.AddTransient<ClaimSearchResultsViewModel>();

        builder.Services.AddTransient<CommsPrefsViewModel>();
        builder.Services.AddTransient<UpdateServiceCoverCommsPrefs>();
        builder.Services.AddTransient<UpdatePromosOffersCommsPrefs>();
        builder.Services.AddTransient<UpdateResearchSurveyCommsPrefs>();
        builder.Services.AddTransient<NewsViewModel>();
        builder.Services.AddTransient<DocumentSelectionViewModel>();
        builder.Services.AddTransient<DocumentIntroViewModel>();
        builder.Services.AddTransient<DocumentReferenceViewModel>();
        builder.Services.AddTransient<DocumentSummaryViewModel>();
        builder.Services.AddTransient<DocumentImagesViewModel>();

        builder.Services.AddTransient<CurrentPasswordViewModel>();
        builder.Services.AddTransient<NewPasswordViewModel>();
        builder.Services.AddTransient<ChangePasswordSuccessViewModel>();

        builder.Services.AddTransient<ResetPasswordCodeEntryViewModel>();
        builder.Services.AddTransient<ResetPasswordCodeErrorViewModel>();
        builder.Services.AddTransient<ResetPasswordNoCommunicationViewModel>();
        builder.Services.AddTransient<ResetPasswordSelectCommunicationViewModel>();
        builder.Services.AddTransient<ResetPasswordSubmitSuccessViewModel>();
        builder.Services.AddTransient<ResetPasswordSubmitViewModel>();
        builder.Services.AddTransient<ResetPasswordVerificationViewModel>();

        builder.Services.AddTransient<HelpViewModel>();

        builder.Services.AddTransient<UpdateAddressViewModel>();
        builder.Services.AddTransient<UpdateEmailAddressViewModel>();
        builder.Services.AddTransient<UpdatePhoneViewModel>();

        builder.Services.AddTransient<PaymentAmountViewModel>();
        builder.Services.AddTransient<PaymentByDateViewModel>();
        builder.Services.AddTransient<PaymentCreditCardViewModel>();
        builder.Services.AddTransient<PaymentIntroViewModel>();
        builder.Services.AddTransient<PaymentSummaryViewModel>();
        builder.Services.AddTransient<PaymentUnsuccessfulViewModel>();
        builder.Services.AddTransient<PaymentUpdateAmountViewModel>();
        builder.Services.AddTransient<PaymentUpdateByDateViewModel>();

        builder.Services.AddTransient<FeedbackMessageViewModel>();
        builder.Services.AddTransient<FeedbackSelectionViewModel>();
        builder.Services.AddTransient<FeedbackSuccessViewModel>();
        builder.Services.AddTransient<FeedbackSummaryViewModel>();

        builder.Services.AddTransient<TermsAndConditionsViewModel>();
        builder.Services.AddTransient<TermsAndConditionsAltViewModel>();
        builder.Services.AddTransient<ContactUsWebViewModel>();
        builder.Services.AddTransient<ContactUsViewModel>();

        builder.Services.AddTransient<TaxStatementsViewModel>();

        builder.Services.AddTransient<RebateDeclarationDetailsViewModel>();
        builder.Services.AddTransient<RebateDeclarationErrorViewModel>();
        builder.Services.AddTransient<RebateDeclarationIncomeViewModel>();
        builder.Services.AddTransient<RebateDeclarationIntroViewModel>();

        builder.Services.AddTransient<RebateDeclarationMedicareViewModel>();
        builder.Services.AddTransient<RebateDeclarationReviewViewModel>();
        builder.Services.AddTransient<RebateDeclarationSuccessViewModel>();
        builder.Services.AddTransient<RebateDeclarationYourDetailsViewModel>();
        builder.Services.AddTransient<RebateDeclarationOtherPeopleViewModel>();
        builder.Services.AddTransient<RebateUpdateIncomeViewModel>();
        builder.Services.AddTransient<RebateUpdateMedicareViewModel>();

        builder.Services.AddTransient<RebateDeclarationUpdateIncomeViewModel>();
        builder.Services.AddTransient<RebateDeclarationUpdateMedicareViewModel>();
        builder.Services.AddTransient<RebateDeclarationUpdateYourDetailsViewModel>();
        builder.Services.AddTransient<RebateDeclarationUpdateOtherPeopleViewModel>();
        builder.Services.AddTransient<RebateDeclarationPolicyDetailsViewModel>();
        builder.Services.AddTransient<RebateDeclarationUpdatePolicyDetailsViewModel>();

        builder.Services.AddTransient<DependantCoverageViewModel>();
        builder.Services.AddTransient<DependantEndCoverViewModel>();
        builder.Services.AddTransient<DependantFamilyCoverDateViewModel>();
        builder.Services.AddTransient<DependantFamilyCoverSuccessViewModel>();
        builder.Services.AddTransient<DependantFamilyCoverSummaryViewModel>();
        builder.Services.AddTransient<DependantFamilyCoverViewModel>();
        builder.Services.AddTransient<DependantTransferCoverAddressViewModel>();
        builder.Services.AddTransient<DependantTransferCoverInfoViewModel>();
        builder.Services.AddTransient<DependantTransferCoverPersonDetailsViewModel>();
        builder.Services.AddTransient<DependantTransferCoverSuccessViewModel>();
        builder.Services.AddTransient<DependantTransferCoverSummaryViewModel>();
        builder.Services.AddTransient<DependantTransferCoverTypeViewModel>();
        builder.Services.AddTransient<DependantTransferCoverUpdateAddressViewModel>();
        builder.Services.AddTransient<DependantTransferCoverUpdateCoverStartViewModel>();
        builder.Services.AddTransient<DependantTransferCoverUpdateCoverTypeViewModel>();
        builder.Services.AddTransient<DependantTransferCoverUpdateEmailViewModel>();
        builder.Services.AddTransient<DependantTransferCoverUpdatePhoneViewModel>();
        builder.Services.AddTransient<DependantTransferCoverViewModel>();
        builder.Services.AddTransient<StudentDeclarationSuccessViewModel>();
        // Fully qualified because Membership.AddPeople also imports a StudentDeclarationViewModel.
        // The two are distinct types and are registered separately.
        builder.Services.AddTransient<Fusion.MobileHealthFund.Core.ViewModels.Dependant.StudentDeclarationViewModel>();
        builder.Services.AddTransient<StudentStatusViewModel>();

        builder.Services.AddTransient<BenefitsWidgetViewModel>();
        builder.Services.AddTransient<ClaimsWidgetViewModel>();
        builder.Services.AddTransient<InboxWidgetViewModel>();
        builder.Services.AddTransient<PolicyWidgetViewModel>();

        builder.Services.AddTransient<RelationshipQuestionViewModel>();
        builder.Services.AddTransient<NewBornDetailViewModel>();
        builder.Services.AddTransient<DependantDetailViewModel>();
        builder.Services.AddTransient<SummaryOfNewPersonViewModel>();
        builder.Services.AddTransient<MedicareDetailsViewModel>();
        builder.Services.AddTransient<Fusion.MobileHealthFund.Core.ViewModels.Membership.AddPeople.StudentDeclarationViewModel>();
        builder.Services.AddTransient<SpousePartnerViewModel>();
        builder.Services.AddTransient<PreviousHealthFundDetailsViewModel>();
        builder.Services.AddTransient<AddPeopleReviewViewModel>();
        builder.Services.AddTransient<ConfirmAddDependentViewModel>();

        // The unnamed HttpClient targets the site's own base address, so a relative path like
        // "appsettings.json" is resolved against where the app is hosted. It does not target the
        // member API.
        builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });


        // Handlers added in order wrap the transport from the outside in. A request passes
        // CustomHeadersMessageHandler first, then AuthMessageHandler, then goes to the network.
        // The reverse order would let AuthMessageHandler see the request before the custom headers
        // are added.
        builder.Services.AddHttpClient("Authenticated", client =>
        {
            // This lambda runs each time the factory creates the client, so it uses the BaseApiUrl
            // set in Main. new Uri throws when the value is null or not an absolute URI, and that
            // failure surfaces at the first CreateClient("Authenticated"), not at startup.
            client.BaseAddress = new Uri(FundConfiguration.BaseApiUrl);
            client.DefaultRequestHeaders.Add("FundId", "YOUR_FUND_ID");
            // 100 seconds equals HttpClient's default timeout. A request that runs longer throws
            // TaskCanceledException.
            client.Timeout = TimeSpan.FromSeconds(100);
        }).AddHttpMessageHandler<CustomHeadersMessageHandler>().AddHttpMessageHandler<AuthMessageHandler>();

        // Same handler chain as "Authenticated", but aimed at SecondaryBaseApiUrl, which Main does
        // not take from configuration.
        builder.Services.AddHttpClient("SecondaryAuthenticated", client =>
        {
            client.BaseAddress = new Uri(FundConfiguration.SecondaryBaseApiUrl);
            client.DefaultRequestHeaders.Add("FundId", "");
            client.Timeout = TimeSpan.FromSeconds(100);
        }).AddHttpMessageHandler<CustomHeadersMessageHandler>().AddHttpMessageHandler<AuthMessageHandler>();

        // Same base address and FundId header as "Authenticated", but without AuthMessageHandler.
        // Requests sent here only get what CustomHeadersMessageHandler adds.
        builder.Services.AddHttpClient("Unauthenticated", client =>
        {
            client.BaseAddress = new Uri(FundConfiguration.BaseApiUrl);
            client.DefaultRequestHeaders.Add("FundId", "YOUR_FUND_ID");
            client.Timeout = TimeSpan.FromSeconds(100);
        }).AddHttpMessageHandler<CustomHeadersMessageHandler>();

        // The secondary counterpart of "Unauthenticated": SecondaryBaseApiUrl with
        // CustomHeadersMessageHandler only.
        builder.Services.AddHttpClient("SecondaryUnauthenticated", client =>
        {
            client.BaseAddress = new Uri(FundConfiguration.SecondaryBaseApiUrl);
            client.DefaultRequestHeaders.Add("FundId", "");
            client.Timeout = TimeSpan.FromSeconds(100);
        }).AddHttpMessageHandler<CustomHeadersMessageHandler>();

        // No base address and no default headers, so callers must pass absolute URIs. Requests go
        // through NoCorsMessageHandler alone.
        builder.Services.AddHttpClient("Payment", client =>
        {
        }).AddHttpMessageHandler<NoCorsMessageHandler>();

        // This check runs once, while services are registered, unlike the base-address lambdas
        // above. If OAuth2BaseUri is set later, "OAuth" stays unregistered, and
        // CreateClient("OAuth") returns a default client with no base address instead of throwing.
        if (!string.IsNullOrWhiteSpace(FundConfiguration.Authentication?.OAuth2BaseUri))
        {
            builder.Services.AddHttpClient("OAuth", client =>
            {
                client.BaseAddress = new Uri(FundConfiguration.Authentication?.OAuth2BaseUri);
            });
        }

        // The factory runs on the first request for AssetManifest, and the same instance is reused
        // afterwards. Any failure below therefore appears at that first resolution.
        builder.Services.AddSingleton(p =>
        {
            // Embedded resource names join the assembly's root namespace and the folder path with
            // dots. Here that is wwwroot/manifest.json, which must be built as an embedded
            // resource under this name.
            const string path = "MobileHealthFund.Web.wwwroot.manifest.json";
            var assembly = Assembly.GetExecutingAssembly();
            // GetManifestResourceStream returns null when no resource has this name. StreamReader
            // then throws ArgumentNullException on the next line.
            using var stream = assembly.GetManifestResourceStream(path);
            using var reader = new StreamReader(stream);
            // The JSON must be one flat object with string values, such as
            // {"logo.png":"logo.abc123.png"}. Nested objects or non-string values throw
            // JsonException, and a bare null literal yields a null dictionary.
            var data = JsonSerializer.Deserialize<Dictionary<string, string>>(reader.ReadToEnd());
            // The readers are disposed when the lambda returns, which is safe because the whole
            // text was read into data first.
            return new AssetManifest(data);
        });
    }
}
