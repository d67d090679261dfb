/*
 * Configures MvvmCross for the macOS app: the view presenter, the navigation service, NLog-backed
 * logging and a DryIoc container. CreateIocProvider registers platform services, core services and
 * every concrete MvxViewModel type in the App assembly except three excluded ones, then wraps the
 * container for MvvmCross. InitializeLastChance runs after the base setup. It registers the
 * resource loader, sets global Json.NET defaults and loads localized text for the command-line
 * locale or the current UI culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Dratanor.ConnectionManager.Common;
using Dratanor.ConnectionManager.Common.Extensions;
using Dratanor.ConnectionManager.Common.Interfaces;
using Dratanor.ConnectionManager.Common.Interfaces.Security;
using Dratanor.ConnectionManager.Common.Models;
using Dratanor.ConnectionManager.Common.Models.Session;
using Dratanor.ConnectionManager.Core;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.Models.Session;
using Dratanor.ConnectionManager.Core.ServicesAndManagers;
using Dratanor.ConnectionManager.Core.Utils;
using Dratanor.ConnectionManager.Core.ViewModels.Navigation;
using Dratanor.ConnectionManager.Mac.Services;
using Dratanor.ConnectionManager.SecretServer;
using Dratanor.ConnectionManager.WebPasswords.Common.Interfaces;
using DryIoc;
using Foundation;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using AutoMapper;
using MvvmCross.Base;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Mac.Core;
using MvvmCross.Plugin.JsonLocalization;
using NLog.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NLog;

namespace Dratanor.ConnectionManager.Mac
{
    using MacPresenter = MvvmCross.Platforms.Mac.Presenters.IMvxMacViewPresenter;

    public class AppSetup : MvxMacSetup<App>
    {
        public static Dictionary<string, string> PendingProtocolParameters { get; set; }
        static readonly Assembly AppAssembly = typeof(App).Assembly;
        /// <summary>
        /// Cached so that repeated CreateLogFactory calls share one factory.
        /// </summary>
        private static ILoggerFactory _loggerFactory;
        protected override MacPresenter CreateViewPresenter()
        {
            return new AppPresenter(ApplicationDelegate);
        }
        protected override IMvxNavigationService CreateNavigationService(IMvxIoCProvider iocProvider)
        {
            return iocProvider.ConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationWithResultService>();
        }
        /// <summary>
        /// Returning null leaves logging to the factory built in CreateLogFactory.
        /// </summary>
        protected override ILoggerProvider CreateLogProvider()
        {
            return null;
        }
        protected override ILoggerFactory CreateLogFactory()
        {
            if (_loggerFactory == null)
            {
                _loggerFactory = LoggerFactory.Create(builder =>
                {
                    builder.ClearProviders();
                    // Replaces the default providers so that NLog, configured from
                    // LogManager.Configuration, is the only sink.
                    builder.AddNLog(LogManager.Configuration);
                });
            }

            return _loggerFactory;
        }
        protected override IMvxIoCProvider CreateIocProvider()
        {
            // The container tracks disposable transients so it can dispose of them itself.
            var container = new Container(rules => rules.WithTrackingDisposableTransients());
            container.Register<IAppSettings, AppSettings>(Reuse.Singleton);
            container.Register<IBrowserManager, BrowserManager>(Reuse.Singleton);
            container.Register<IWatchDogManager, WatchDogManager>(Reuse.Singleton);
            container.Register<IAppWaitStateManager, AppWaitStateManager>(Reuse.Singleton);
            container.Register<IEncryptionAlgorythm, EncryptionAlgorythm>(Reuse.Singleton);
            // VideoSegmentProvider is shared within a scope, and FileAccessManager is created anew
            // for each resolve.
            container.Register<IVideoSegmentProvider, VideoSegmentProvider>(Reuse.Scoped);
            container.Register<IFileAccessManager, FileAccessManager>(Reuse.Transient);
            container.Register<IForegroundWindowManager, ForegroundWindowManager>(Reuse.Singleton);
            container.Register<IWebBrowserManager, WebBrowserManager>(Reuse.Singleton);
            container.Register<ILogLevelManager, LogLevelManager>(Reuse.Singleton);
            container.Register<IUserCertificateProvider, UserCertificateProvider>(Reuse.Singleton);
            container.RegisterCoreServices();

            // These view-model types are left out of the bulk registration below.
            Type[] skipTypes = new Type[]
            {
                typeof(RepositoryViewModel),
                typeof(FolderViewModel),
                typeof(SecretTemplateViewModel)
            };

            // Every non-abstract type assignable to MvxViewModel in the App assembly is registered
            // under IMvxViewModel.
            foreach (var viewModelType in AppAssembly.GetTypes().Where(t => t.IsAssignableTo<MvxViewModel>() && !t.IsAbstract && !skipTypes.Contains(t)))
            {
                container.Register(typeof(IMvxViewModel), viewModelType);
            }

            container.RegisterMapping(GetType().Assembly);
            return new DryIocMvxIocProvider(container);
        }
        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeLastChance(iocProvider);
            iocProvider.RegisterSingleton<IMvxResourceLoader>(new AppResourceLoader());
            // These defaults apply to JsonConvert calls made without explicit settings: enums are
            // written as strings, dates use ISO format and type names are embedded.
            JsonConvert.DefaultSettings = () =>
            {
                var settings = new JsonSerializerSettings();
                settings.Converters = new List<JsonConverter> {new StringEnumConverter()};
                settings.DateFormatHandling = DateFormatHandling.IsoDateFormat;
                settings.TypeNameHandling = TypeNameHandling.All;
                return settings;
            };

            var builder = new TextProviderBuilder();
            var arguments = Environment.GetCommandLineArgs();
            // Drops element 0, the program path; for example, [app, "-x", "y"] becomes ["-x",
            // "y"].
            var onlyAppArguments = new string[arguments.Length - 1];
            Array.Copy(arguments, 1, onlyAppArguments, 0, onlyAppArguments.Length);
            var appArgs = new CommandLineArguments(onlyAppArguments);
            // An empty Locale falls back to the current UI culture name, such as "en-US".
            if (string.IsNullOrEmpty(appArgs.Locale))
                builder.LoadResources(System.Globalization.CultureInfo.CurrentUICulture.Name);
            else
                builder.LoadResources(appArgs.Locale);

            // The builder and its TextProvider are registered as singletons so that every resolve
            // shares the loaded resources.
            iocProvider.RegisterSingleton<IMvxTextProviderBuilder>(builder);
            iocProvider.RegisterSingleton<IMvxTextProvider>(builder.TextProvider);
        }
    }
}
