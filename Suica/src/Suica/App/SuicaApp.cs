using System.Reactive;
using System.Reactive.Linq;
using System.Reflection;
using MFCBindingLibrary.Services;
using MFCBindingLibrary.Services.Mock;
using MFCCommonLibrary.Interfaces;
using MobileSuicaNGAPI.Client;
using SimpleInjector;
using SimpleInjector.Advanced;
using Suica.Debug.Utility;
using Suica.Model.ApplicationPreferences;
using Suica.Model.ApplicationStates;
using Suica.Model.AutoLoginSettings;
using Suica.Model.ChangeCommuterPass;
using Suica.Model.DAO;
using Suica.Model.Interfaces;
using Suica.Model.LaunchApplication;
using Suica.Model.SearchBank;
using Suica.Model.SearchStation;
using Suica.Model.Services;
using Suica.Model.UseCaseSessionProviders;
using Suica.ViewModel;

namespace Suica.App
{
    /// <summary>
    /// Where the app finds its bundled assets (Property.json, common.json, EkiKensakuMst.json, the
    /// wallet files, its signing certificate) and where it keeps its own data between starts.
    /// </summary>
    public sealed record SuicaAppOptions(string AssetDirectory, string DataDirectory);

    /// <summary>
    /// The app's start (composition root): builds the container with every real service and view
    /// model, the session providers, the chip over the JSON wallet, the JSON preferences and the
    /// web API client; then opens the main activity and the splash screen.
    /// </summary>
    public sealed class SuicaApp : IDisposable
    {
        /// <summary>The app's signing certificate among the assets; its fingerprint is what NACMSB19 checks.</summary>
        public const string SigningCertificateAsset = "signing-certificate.der";

        private const string WalletPropertyAsset = "MfiProperty.json";
        private const string WalletAsset = "Wallet.json";

        /// <summary>Suica, SuicaModel, MobileSuicaNGAPI and Com: where the services and view models live.</summary>
        private static readonly Assembly[] AppAssemblies =
        {
            typeof(SuicaApp).Assembly,
            typeof(IAppStateService).Assembly,
            typeof(IWebAPI).Assembly,
            typeof(FelicaProvider).Assembly,
        };

        private static readonly Type[] SessionProviderInterfaces =
        {
            typeof(ITopMenuSessionProvider),
            typeof(ISuicaManageTopSessionProvider),
            typeof(IChargeSessionProvider),
        };

        public Container Container { get; } = new();

        /// <summary>
        /// The use-case services the session providers hand out, each given as the session's
        /// current instance to the screens and services that take it in their constructor.
        /// </summary>
        private readonly Dictionary<Type, InstanceProducer> _sessionServices = new();

        private IReadOnlyDictionary<Type, object> _sessionProviders = new Dictionary<Type, object>();

        /// <summary>The screens made so far, oldest first.</summary>
        private readonly List<WeakReference<ReactiveUI.ReactiveObject>> _screens = new();

        /// <summary>The screen that asked for the screen being made (by a transition, or as the one a tab or dialog opens over).</summary>
        private object? _askedBy;

        /// <summary>The host view model, open for the life of the app.</summary>
        public MainActivityViewModel MainActivity { get; private set; }

        public SuicaApp(SuicaAppOptions options)
        {
            Directory.CreateDirectory(options.DataDirectory);
            Logger.Initialize("Suica", options.DataDirectory);
            // Set on the UI thread itself: under a test runner, ReactiveUI keeps this scheduler per thread.
            UiThread.Instance.Invoke(() => ReactiveUI.RxApp.MainThreadScheduler = UiThread.Instance.Scheduler);

            // Screens are made when they are shown; nothing is built or checked up front.
            Container.Options.EnableAutoVerification = false;
            Container.Options.DependencyInjectionBehavior =
                new SessionInjectionBehavior(Container.Options.DependencyInjectionBehavior, _sessionServices);

            RegisterPlatform(options);
            RegisterSessionProviders();
            RegisterCurrentFlows();
            RegisterByConvention();
            ShareSessionServices();
            RegisterViewModels(SigningCertificateFingerprint(options.AssetDirectory));

            IocUtil.Container = Container;
        }

        /// <summary>Opens the main activity, then the splash screen, which the caller shows.</summary>
        public SplashViewModel Start()
        {
            MainActivity = Resolve<MainActivityViewModel>();
            return Resolve<SplashViewModel>();
        }

        /// <summary>
        /// The phone hands the app a URL that opens it (a merchant's link, the common-ID site's
        /// return), as its activity does: paused first, it has saved the app's state; the splash starts
        /// with the URL's query.
        /// </summary>
        public SplashViewModel Launch(string url)
        {
            MainActivity?.SaveAppState.Execute().Subscribe();
            var query = url.Split('#')[0];
            Resolve<ILaunchAppService>().LunchParameterQuery = query.Contains('?') ? query[(query.IndexOf('?') + 1)..] : "";
            return Resolve<SplashViewModel>();
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type) => Resolve(type, null);

        /// <summary>
        /// A registered type from the container; any other class built with its parameters resolved
        /// from it. Screens are made on the UI thread; one asked for by a screen gets the item that
        /// screen has chosen.
        /// </summary>
        public object Resolve(Type type, object? askedBy)
        {
            if (!typeof(ReactiveUI.ReactiveObject).IsAssignableFrom(type))
            {
                return ResolveHere(type);
            }
            return UiThread.Instance.Invoke(() =>
            {
                var outer = _askedBy;
                _askedBy = askedBy ?? outer;
                try
                {
                    return ResolveHere(type);
                }
                finally
                {
                    _askedBy = outer;
                }
            });
        }

        private object ResolveHere(Type type)
        {
            if (Container.GetRegistration(type) != null)
            {
                return Container.GetInstance(type);
            }
            var made = Construct(type, new Dictionary<string, object>());
            if (made is ReactiveUI.ReactiveObject screen)
            {
                _screens.Add(new WeakReference<ReactiveUI.ReactiveObject>(screen));
            }
            return made;
        }

        public void Dispose()
        {
            MainActivity?.SaveAppState.Execute().Subscribe();
            Container.Dispose();
        }

        /// <summary>The services whose classes need their files, folders or devices.</summary>
        private void RegisterPlatform(SuicaAppOptions options)
        {
            string Data(string name) => Path.Combine(options.DataDirectory, name);

            var jsonDao = new JsonDao();
            var streamProvider = new StreamProvider(options.AssetDirectory);
            var versionInfo = new VersionInfoService();
            var logger = new AppLogger();
            Container.RegisterInstance<IJsonDao>(jsonDao);
            Container.RegisterInstance<IStreamProvider>(streamProvider);
            Container.RegisterInstance<IVersionInfoService>(versionInfo);
            Container.RegisterInstance<MobileSuicaNGAPI.Interfaces.ILogger>(logger);
            Container.RegisterInstance<IMFILogger>(logger);
            Container.RegisterInstance<IDeviceIDProvider>(new DeviceIDProvider(Data("device-id")));
            Container.RegisterInstance<IRefleshTokenProvider>(new RefleshTokenProvider(Data("refresh-token")));
            Container.RegisterInstance<IAutoLoginSettingsManager>(new AutoLoginSettingsManager(jsonDao, Data("auto-login.json")));
            Container.RegisterInstance<IPreferencesManager>(new JsonPreferenceManager(jsonDao, Data("preferences.json")));
            Container.RegisterInstance<IAppProperties>(new AppProperties(jsonDao, versionInfo, streamProvider, Data("Property.json")));
            Container.RegisterInstance<IRealmAccessService>(new RealmAccessService(Data("suica.realm")));

            // The chip: FelicaProvider over the JSON wallet, whose files start as the shipped ones
            // and then keep what the app writes to the card.
            var walletProperty = CopyOnce(Path.Combine(options.AssetDirectory, WalletPropertyAsset), Data(WalletPropertyAsset));
            var wallet = CopyOnce(Path.Combine(options.AssetDirectory, WalletAsset), Data(WalletAsset));
            Container.RegisterInstance<IFelicaProvider>(new FelicaProvider(
                new WalletJsonMFIUtil(new WalletFilePaths(walletProperty, wallet), logger), new HostMfiDelegate(), logger));

            Container.RegisterSingleton<IWebAPI>(() => new WebAPIClient(logger));
            Container.RegisterSingleton<IAppStateService, AppStateService>();
            Container.RegisterSingleton<IBackgroundTaskService, BackgroundTaskService>();
        }

        private void RegisterSessionProviders()
        {
            var container = new WeakReference<Container>(Container);
            var providers = new Dictionary<Type, object>
            {
                [typeof(ITopMenuSessionProvider)] = new TopMenuSessionProvider(container),
                [typeof(ISuicaManageTopSessionProvider)] = new SuicaManageTopSessionProvider(container),
                [typeof(IChargeSessionProvider)] = new ChargeSessionProvider(container),
            };
            foreach (var (providerType, provider) in providers)
            {
                Container.RegisterInstance(providerType, provider);
            }
            _sessionProviders = providers;
        }

        /// <summary>
        /// The interfaces that several flows' services implement, for the screens that take no flow
        /// service of their own: such a screen serves the flow that started or last asked for it
        /// (each green flow sets its station side, and each bank account screen clears the decided
        /// bank, before it opens the search; each pass flow learns whether a transition needs
        /// confirming before it opens that screen); the bank search service is made for that flow
        /// by the session's factory.
        /// </summary>
        private void RegisterCurrentFlows()
        {
            RegisterCurrentFlow<IGreenStationSearchable>(s => s.SearchStationSide.Select(_ => Unit.Default));
            RegisterCurrentFlow<IBankSearchable>(s => s.DecideBankInfo.Select(_ => Unit.Default));
            RegisterCurrentFlow<ITransitionConfirmationCheckable>(s => s.TransitionConfirmationFlag.Select(_ => Unit.Default));

            var topMenu = (ITopMenuSessionProvider)_sessionProviders[typeof(ITopMenuSessionProvider)];
            Container.Register(() => topMenu.GetSearchBankServiceFactory()
                .SearchBankServiceFactory(Container.GetInstance<IBankSearchable>()));
        }

        /// <summary>The last made, or the last to ask through <paramref name="asks"/>, of the services that implement the interface.</summary>
        private void RegisterCurrentFlow<TShared>(Func<TShared, IObservable<Unit>> asks) where TShared : class
        {
            TShared? current = null;
            Container.RegisterInitializer<TShared>(service =>
            {
                if (ReferenceEquals(service, current))
                {
                    return;
                }
                current = service;
                asks(service).Subscribe(_ => current = service);
            });
            Container.Register(() => current
                ?? throw new InvalidOperationException($"No flow has started that uses {typeof(TShared).Name}."));
        }

        /// <summary>
        /// A screen that takes a session's service shares the instance the session provider holds
        /// (the one the screen before it filled in); the provider itself resolves a new one from
        /// the container when its session starts.
        /// </summary>
        private void ShareSessionServices()
        {
            foreach (var (providerType, provider) in _sessionProviders)
            {
                foreach (var getter in providerType.GetMethods()
                             .Where(m => m.ReturnType.IsInterface && m.GetParameters() is [{ ParameterType: var p }] && p == typeof(bool))
                             .OrderBy(m => m.Name == "Get" + m.ReturnType.Name.Substring(1) ? 0 : 1))
                {
                    if (!_sessionServices.ContainsKey(getter.ReturnType))
                    {
                        _sessionServices[getter.ReturnType] = new InstanceProducer(getter.ReturnType,
                            Lifestyle.Transient.CreateRegistration(getter.ReturnType, () => getter.Invoke(provider, new object[] { false })!, Container));
                    }
                }
            }
        }

        /// <summary>Injects the session's current instance of a session provider's service; any other dependency as the container would.</summary>
        private sealed class SessionInjectionBehavior : IDependencyInjectionBehavior
        {
            private readonly IDependencyInjectionBehavior _inner;
            private readonly IReadOnlyDictionary<Type, InstanceProducer> _sessionServices;

            public SessionInjectionBehavior(IDependencyInjectionBehavior inner, IReadOnlyDictionary<Type, InstanceProducer> sessionServices)
            {
                _inner = inner;
                _sessionServices = sessionServices;
            }

            public bool VerifyDependency(InjectionConsumerInfo dependency, out string? errorMessage) =>
                _inner.VerifyDependency(dependency, out errorMessage);

            public InstanceProducer? GetInstanceProducer(InjectionConsumerInfo dependency, bool throwOnFailure) =>
                _sessionServices.TryGetValue(dependency.Target.TargetType, out var producer)
                    ? producer
                    : _inner.GetInstanceProducer(dependency, throwOnFailure);
        }

        /// <summary>
        /// Every other interface of the app with exactly one real class gets that class: one shared
        /// instance, except the use-case services the session providers hand out, which are made
        /// anew for each session.
        /// </summary>
        private void RegisterByConvention()
        {
            var registered = Container.GetCurrentRegistrations().Select(r => r.ServiceType).ToHashSet();
            var perSession = SessionProviderInterfaces
                .SelectMany(i => i.GetMethods().Select(m => m.ReturnType).Concat(i.GetProperties().Select(p => p.PropertyType)))
                .ToHashSet();
            var classes = AppAssemblies.SelectMany(LoadableTypes)
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && (t.IsPublic || t.IsNestedPublic)
                            && !t.Name.StartsWith("Mock", StringComparison.Ordinal) && !typeof(ReactiveUI.ReactiveObject).IsAssignableFrom(t))
                .ToList();

            foreach (var service in AppAssemblies.SelectMany(LoadableTypes).Where(t => t.IsInterface && t.IsPublic && !t.IsGenericTypeDefinition))
            {
                if (registered.Contains(service))
                {
                    continue;
                }
                var candidates = classes.Where(service.IsAssignableFrom).ToList();
                if (candidates.Count != 1 || !IsInjectable(candidates[0]))
                {
                    continue;
                }
                Container.Register(service, candidates[0], perSession.Contains(service) ? Lifestyle.Transient : Lifestyle.Singleton);
            }
        }

        /// <summary>
        /// Every screen's view model, made anew each time it is shown. A screen that takes an item
        /// (an agreement, a notice, a card of the card carousel) gets the one the screen that asked
        /// for it has chosen, as the screen that opens it hands it over.
        /// </summary>
        private void RegisterViewModels(string signatureFingerprint)
        {
            Container.RegisterInitializer<ReactiveUI.ReactiveObject>(screen => _screens.Add(new WeakReference<ReactiveUI.ReactiveObject>(screen)));

            Container.Register(() => (SplashViewModel)Construct(typeof(SplashViewModel),
                new Dictionary<string, object> { ["signatureFingerprint"] = signatureFingerprint }));
            // No stored password hash: the login screen keeps whatever the login service holds.
            Container.Register(() => (LoginViewModel)Construct(typeof(LoginViewModel), new Dictionary<string, object>()));

            // A station search screen (S5) searches for the pass or green ticket service it edits
            // (a green search screen that takes only the searchable: the current green flow's): its
            // search service is made by the factory over that service.
            var stationSearches = new (Type Search, Type Searchable, Func<object, object> Make)[]
            {
                (typeof(ICommuterPassStationSearchService), typeof(ICommuterPassSearchable), edited =>
                    Container.GetInstance<ICommuterPassStationSearchServiceFactory>().SearchCommuterPassStationServiceFactory((ICommuterPassSearchable)edited)),
                (typeof(IGreenTicketStationSearchService), typeof(IGreenStationSearchable), edited =>
                    Container.GetInstance<IGreenStationSearchServiceFactory>().SearchGreenTicketServiceFactory((IGreenStationSearchable)edited)),
            };
            foreach (var viewModel in typeof(SuicaApp).Assembly.GetTypes()
                         .Where(t => typeof(ReactiveUI.ReactiveObject).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.IsPublic))
            {
                var parameters = viewModel.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First().GetParameters();
                foreach (var (searchType, searchableType, make) in stationSearches)
                {
                    var search = parameters.FirstOrDefault(p => p.ParameterType == searchType);
                    var searchable = parameters.FirstOrDefault(p => searchableType.IsAssignableFrom(p.ParameterType));
                    if (search == null || searchable == null)
                    {
                        continue;
                    }
                    Container.Register(viewModel, () =>
                    {
                        var edited = _sessionServices.TryGetValue(searchable.ParameterType, out var session) ? session.GetInstance() : Resolve(searchable.ParameterType);
                        return Construct(viewModel, new Dictionary<string, object>
                        {
                            [searchable.Name!] = edited,
                            [search.Name!] = make(edited),
                        });
                    }, Lifestyle.Transient);
                }
            }

            var registered = Container.GetCurrentRegistrations().Select(r => r.ServiceType).ToHashSet();
            foreach (var viewModel in typeof(SuicaApp).Assembly.GetTypes()
                         .Where(t => typeof(ReactiveUI.ReactiveObject).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && t.IsPublic
                                     && !t.IsGenericTypeDefinition && !registered.Contains(t) && IsInjectable(t, optionalAllowed: true)))
            {
                var parameters = viewModel.GetConstructors()[0].GetParameters();
                var items = parameters.Where(p => p.ParameterType.IsClass && !registered.Contains(p.ParameterType)).ToList();
                if (items.Count == 0 && !parameters.Any(p => p.HasDefaultValue))
                {
                    Container.Register(viewModel, viewModel, Lifestyle.Transient);
                    continue;
                }
                Container.Register(viewModel, () => Construct(viewModel, items.ToDictionary(p => p.Name!, p => ChosenItem(p.ParameterType))), Lifestyle.Transient);
            }
        }

        /// <summary>
        /// The item of the given type that the screen asking has chosen; made outside the screens (or
        /// asked by a screen that holds none), the one the newest screen holding one has chosen.
        /// </summary>
        private object ChosenItem(Type itemType)
        {
            var screens = _screens.Select(s => s.TryGetTarget(out var screen) ? screen : null).Reverse();
            return (_askedBy == null ? null : ItemOf(_askedBy, itemType))
                   ?? screens.Select(s => s == null ? null : ItemOf(s, itemType)).FirstOrDefault(i => i != null)
                   ?? throw new InvalidOperationException($"No screen has chosen a {itemType.Name}.");
        }

        /// <summary>
        /// The item a screen holds, or the row of its list of such items at its selected position (a
        /// carousel's current cell: list SuicaCardFaceInfoList, position SelectedSuicaCardFacePosition).
        /// </summary>
        private static object? ItemOf(object screen, Type itemType)
        {
            var properties = screen.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).ToList();
            if (properties.FirstOrDefault(p => p.PropertyType == itemType)?.GetValue(screen) is { } item)
            {
                return item;
            }
            foreach (var list in properties.Where(p => ListRows.RowType(p.PropertyType) == itemType))
            {
                var position = properties.FirstOrDefault(p => p.PropertyType == typeof(int)
                    && System.Text.RegularExpressions.Regex.Match(p.Name, "^Selected(.+)(Position|Index)$") is { Success: true } name
                    && list.Name.StartsWith(name.Groups[1].Value, StringComparison.Ordinal));
                if (position != null && ListRows.Of(list.GetValue(screen)).ElementAtOrDefault((int)position.GetValue(screen)!) is { } row)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>One public constructor, whose parameters are all services (no text or numbers to give); a screen's may be optional.</summary>
        private static bool IsInjectable(Type type, bool optionalAllowed = false)
        {
            var constructors = type.GetConstructors();
            return constructors.Length == 1 && constructors[0].GetParameters().All(p =>
                !p.ParameterType.IsValueType && p.ParameterType != typeof(string) && !p.ParameterType.IsArray
                && !p.ParameterType.IsGenericType && (optionalAllowed || !p.HasDefaultValue));
        }

        /// <summary>Builds a class through its longest public constructor: given values by name, services from the container, defaults for the rest.</summary>
        private object Construct(Type type, IDictionary<string, object> values)
        {
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            var arguments = constructor.GetParameters().Select(p =>
            {
                if (values.TryGetValue(p.Name!, out var value)) return value;
                if (p.HasDefaultValue) return p.DefaultValue;
                if (p.ParameterType.IsValueType) return Activator.CreateInstance(p.ParameterType);
                if (p.ParameterType == typeof(string)) return null;
                if (_sessionServices.TryGetValue(p.ParameterType, out var session)) return session.GetInstance();
                return Container.GetRegistration(p.ParameterType) != null || p.ParameterType.IsClass ? Resolve(p.ParameterType) : null;
            }).ToArray();
            return constructor.Invoke(arguments);
        }

        /// <summary>The SHA-256 fingerprint of the signing certificate, as colon-separated hex.</summary>
        private static string SigningCertificateFingerprint(string assetDirectory)
        {
            var path = Path.Combine(assetDirectory, SigningCertificateAsset);
            if (!File.Exists(path))
            {
                return "";
            }
            var hash = System.Security.Cryptography.SHA256.HashData(File.ReadAllBytes(path));
            return string.Join(":", hash.Select(b => b.ToString("X2")));
        }

        private static string CopyOnce(string source, string target)
        {
            if (!File.Exists(target) && File.Exists(source))
            {
                File.Copy(source, target);
            }
            return target;
        }

        private static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                return ex.Types.Where(t => t != null)!;
            }
        }
    }
}
