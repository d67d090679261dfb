/*
 * Extension methods that fill a DryIoc container at startup. RegisterCoreServices binds the core's
 * managers, services and localization to their interfaces and then calls RegisterLocalStorage.
 * RegisterMapping builds an AutoMapper configuration and registers both it and the mapper created
 * from it. The two methods do not depend on each other. RegisterMapping can be called again,
 * because each call replaces the configuration and mapper registered before.
 */
using System.Linq;
using System.Reflection;
using AutoMapper;
using Dratanor.ConnectionManager.Common.Interfaces.Security;
using Dratanor.ConnectionManager.Core.DependencyInjection;
using Dratanor.ConnectionManager.Core.Links;
using Dratanor.ConnectionManager.Core.Localization;
using Dratanor.ConnectionManager.Core.Managers;
using Dratanor.ConnectionManager.Core.Managers.Config;
using Dratanor.ConnectionManager.Core.Utils;
using Dratanor.ConnectionManager.Logger.Loggers;
using Dratanor.ConnectionManager.SecretServer.Managers;
using Dratanor.ConnectionManager.SecretServer.Services;
using DryIoc;

namespace Dratanor.ConnectionManager.Common.Extensions
{
    public static class ContainerExtensions
    {
        /// <summary>
        /// Registers the core's managers and services and the local repository.
        /// </summary>
        public static void RegisterCoreServices(this Container container)
        {
            container.Register<IEncryptStringAlgorithm, EncryptStringAlgorithm>(Reuse.Singleton);
            container.Register<IConfigurationManager, ConfigurationManager>(Reuse.Singleton);
            container.Register<IErrorProcessingManager, ErrorProcessingManager>(Reuse.Singleton);
            container.Register<IExternalLauncherManager, ExternalLauncherManager>(Reuse.Singleton);
            container.Register<IAppMenuSharedCommandManager, AppMenuSharedCommandManager>(Reuse.Singleton);
            container.Register<IImportManager, ImportManager>(Reuse.Singleton);
            container.Register<ISessionManager, SessionManager>(Reuse.Singleton);
            // This registration has no Reuse.Singleton, so it takes DryIoc's default transient
            // reuse. Each resolve gets a new SSH login manager, unlike the other services
            // registered here.
            container.Register<ISshLoginManager, SshLoginManager>();
            container.Register<ISecretsGridMetadataProvider, SecretsGridMetadataProvider>(Reuse.Singleton);
            container.Register<ISecretServerClient, SecretServerClient>(Reuse.Singleton);
            container.Register<ISecretServerManager, SecretServerManager>(Reuse.Singleton);
            container.Register<ILocalization, Core.Localization.Localization>(Reuse.Singleton);
            container.RegisterLocalStorage();
        }

        /// <summary>
        /// Builds the object mapping from the AutoMapper profiles of the given assembly and of the
        /// core, and registers the mapper.
        /// </summary>
        public static void RegisterMapping(this Container container, Assembly assembly)
        {
            // A null assembly is dropped, and Distinct stops the core from appearing twice. For
            // example, passing typeof(ContainerExtensions).Assembly gives a one-element array, so
            // its profiles are added only once.
            var assemblies = new[] { assembly, typeof(ContainerExtensions).Assembly }.Where(item => item != null).Distinct().ToArray();
            var configuration = new MapperConfiguration(expression => expression.AddMaps(assemblies));
            // Replace swaps in the new configuration instead of adding a second registration. The
            // mapper on the next line is created from this same configuration.
            container.RegisterInstance<MapperConfiguration>(configuration, IfAlreadyRegistered.Replace);
            container.RegisterInstance<IMapper>(configuration.CreateMapper(), IfAlreadyRegistered.Replace);
        }
    }
}
