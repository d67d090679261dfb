/*
 * Shows each server that the resolved secret-server manager lists as a repository, which starts
 * locked. Once the server is signed in, its flat folder list becomes nested FolderViewModel nodes
 * and its secrets become pages of SecretServerSecretViewModel rows. SynchronizeServers adds,
 * renames and removes these repositories and starts LoadServer for locked ones that are already
 * signed in, while Open calls LoadSecretsQuietly to get a node's first page. Three dictionaries
 * keyed by node id hold each node's server and folder, the last total and the last search, and
 * folders also go into the entities map that Find and Synchronize share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dratanor.ConnectionManager.Core.Constants;
using Dratanor.ConnectionManager.SecretServer.Models;
using Dratanor.ConnectionManager.SecretServer.Services;
using Microsoft.Extensions.Logging;
using MvvmCross;

namespace Dratanor.ConnectionManager.Core.ViewModels.Navigation
{
    /// <summary>
    /// The Secret Server repositories of the tree: one per configured server, locked until signed
    /// in; signed in, its folder tree, and the secrets of a folder a page at a time as it is opened.
    /// </summary>
    public partial class RepositoryTreeManager
    {
        /// <summary>
        /// Number of secrets asked for per request; pages are appended, so a folder with 120
        /// secrets fills in as 50, 50 and 20 rows for skips 0, 50 and 100.
        /// </summary>
        public const int SecretsPageSize = 50;

        /// <summary>
        /// A repository maps to (server, null), a folder to its own folder id, and a secret to the
        /// id of the folder it sits in; LoadSecrets runs only for ids found here.
        /// </summary>
        private readonly Dictionary<string, (string ServerId, int? FolderId)> secretServerNodes = new Dictionary<string, (string, int?)>();
        private readonly Dictionary<string, int> secretTotals = new Dictionary<string, int>();
        /// <summary>
        /// Holds the search of the latest LoadSecrets call per node, so an answer to an older
        /// search can be recognised and dropped.
        /// </summary>
        private readonly Dictionary<string, string> secretSearches = new Dictionary<string, string>();
        private ISecretServerManager secretServerManager;

        /// <summary>
        /// Resolved lazily, and only when the container can resolve it, so it stays null without a
        /// registration; the ServersChanged handler is attached once, on the first successful
        /// resolve.
        /// </summary>
        private ISecretServerManager SecretServers
        {
            get
            {
                if (secretServerManager == null && Mvx.IoCProvider.CanResolve<ISecretServerManager>())
                {
                    secretServerManager = Mvx.IoCProvider.Resolve<ISecretServerManager>();
                    secretServerManager.ServersChanged += (sender, e) => SynchronizeServers();
                }
                return secretServerManager;
            }
        }

        /// <summary>
        /// The server and folder (null: the repository itself) a Secret Server node stands for.
        /// </summary>
        public (string ServerId, int? FolderId)? SecretServerNode(RepositoryEntityViewModel node)
        {
            return node != null && secretServerNodes.TryGetValue(node.Id, out var place) ? place : null;
        }

        /// <summary>
        /// How many secrets the server holds for the node (as last asked, with its search).
        /// </summary>
        public int SecretsTotal(RepositoryEntityViewModel node) => node != null && secretTotals.TryGetValue(node.Id, out var total) ? total : 0;

        /// <summary>
        /// A repository for each configured server (removed ones go); signed-in ones load their folders.
        /// </summary>
        public void SynchronizeServers()
        {
            var servers = SecretServers?.Servers ?? Array.Empty<SecretServerSettings>();
            foreach (var gone in Repositories.OfType<SecretServerRepositoryViewModel>().Where(repository => servers.All(server => server.Id != repository.Id)).ToList())
            {
                Repositories.Remove(gone);
            }
            foreach (var server in servers)
            {
                var repository = Repositories.OfType<SecretServerRepositoryViewModel>().FirstOrDefault(existing => existing.Id == server.Id);
                if (repository == null)
                {
                    Repositories.Add(repository = new SecretServerRepositoryViewModel(server.Id, server.Name, server.Url));
                    secretServerNodes[server.Id] = (server.Id, null);
                }
                repository.Name = server.Name;
                repository.UserName = server.UserName;
                // Only a locked repository whose server is already signed in gets loaded, and the
                // load is not awaited; an unlocked repository is not reloaded here.
                if (repository.IsLocked && SecretServers.IsSignedIn(server.Id))
                {
                    _ = LoadServer(server.Id);
                }
            }
            TreeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the folder tree of a signed-in server into its repository, which opens.
        /// </summary>
        public async Task LoadServer(string serverId)
        {
            var repository = Repositories.OfType<SecretServerRepositoryViewModel>().FirstOrDefault(existing => existing.Id == serverId);
            if (repository == null || SecretServers?.IsSignedIn(serverId) != true)
            {
                return;
            }
            repository.IsUnlocking = true;
            try
            {
                var folders = await SecretServers.Call(serverId, (client, url, token) => client.GetFolders(url, token)).ConfigureAwait(true);
                // Builds one level from the flat list: folders whose ParentFolderId equals
                // parentId, sorted by name, each filled with its own children before it is added;
                // into is cleared first, so a reload replaces the level instead of adding to it.
                void Add(RepositoryEntityViewModel parent, int? parentId, ICollection<FolderViewModel> into)
                {
                    into.Clear();
                    foreach (var folder in folders.Where(folder => folder.ParentFolderId == parentId).OrderBy(folder => folder.Name))
                    {
                        // Parent is set in the initializer so FolderPath can already walk up to
                        // the repository before the folder is in any collection; a folder Web
                        // under Prod gets the Location Prod.
                        var viewModel = new FolderViewModel($"{serverId}/folder/{folder.Id}") { Name = folder.Name, Parent = parent };
                        secretServerNodes[viewModel.Id] = (serverId, folder.Id);
                        entities[viewModel.Id] = viewModel;
                        Add(viewModel, folder.Id, viewModel.Folders);
                        viewModel.ColumnValues[SecretColumns.Name] = folder.Name;
                        viewModel.ColumnValues[SecretColumns.Location] = viewModel.FolderPath;
                        into.Add(viewModel);
                    }
                }
                Add(repository, null, repository.Folders);
                // The repository opens only after the whole tree is built; on a
                // SecretServerException it stays locked and the failure is only logged, while
                // other exceptions reach the caller.
                repository.IsLocked = false;
            }
            catch (SecretServerException exception)
            {
                logger.LogWarning(exception, "Folders of {Server} could not be read", repository.Name);
            }
            finally
            {
                repository.IsUnlocking = false;
                TreeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads a page of the secrets of a Secret Server folder or repository (from skip; 0 starts
        /// over, with the search given) into the node.
        /// </summary>
        public async Task LoadSecrets(RepositoryEntityViewModel node, string search, int skip)
        {
            if (SecretServerNode(node) is not { } place || SecretServers?.IsSignedIn(place.ServerId) != true)
            {
                return;
            }
            // Blank searches become null and others are trimmed, so "  web " and "web" count as
            // the same search in the check below.
            search = string.IsNullOrWhiteSpace(search) ? null : search.Trim();
            // Recorded before the request: if a later call for this node starts with "abc" while
            // the one for "ab" is waiting, the "ab" answer no longer matches and is dropped.
            secretSearches[node.Id] = search;
            var page = await SecretServers.Call(place.ServerId, (client, url, token) => client.GetSecrets(url, token, place.FolderId, search, skip, SecretsPageSize)).ConfigureAwait(true);
            if (secretSearches.GetValueOrDefault(node.Id) != search)
            {
                return;
            }
            var templates = await SecretServers.Call(place.ServerId, (client, url, token) => client.GetTemplates(url, token)).ConfigureAwait(true);
            var secrets = ((node as FolderViewModel)?.Secrets ?? (node as RepositoryViewModel)?.Secrets);
            // A skip of 0 starts over and clears the list; any other skip appends to the rows
            // earlier pages loaded.
            if (skip == 0)
            {
                secrets.Clear();
            }
            foreach (var secret in page.Items)
            {
                secrets.Add(SecretViewModel(place.ServerId, secret, templates, node));
            }
            secretTotals[node.Id] = page.Total;
            TreeChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Loads the first page with no search; only a SecretServerException is caught and logged
        /// with the node's name.
        /// </summary>
        private async Task LoadSecretsQuietly(RepositoryEntityViewModel node)
        {
            try
            {
                await LoadSecrets(node, null, 0).ConfigureAwait(true);
            }
            catch (SecretServerException exception)
            {
                logger.LogWarning(exception, "Secrets of {Node} could not be read", node.Name);
            }
        }

        /// <summary>
        /// A secret of a server as the explorer lists it; its type is the kind of its template.
        /// </summary>
        public SecretServerSecretViewModel SecretViewModel(string serverId, SecretServerSecret secret, IEnumerable<SecretServerTemplate> templates, RepositoryEntityViewModel parent)
        {
            // The template may not be found; then the type falls back to SecretType.P, the
            // launcher list is empty and the Type column uses the secret's own TemplateName.
            var template = templates.FirstOrDefault(candidate => candidate.Id == secret.TemplateId);
            var viewModel = new SecretServerSecretViewModel($"{serverId}/secret/{secret.Id}")
            {
                Name = secret.Name,
                Parent = parent,
                Type = Enum.TryParse<SecretType>(template?.Type, true, out var type) ? type : SecretType.P,
                LastAccessed = secret.LastAccessed,
                Secret = secret,
                TemplateLaunchers = (template?.Launchers ?? new List<SecretServerLauncher>()).Select(Managers.SessionManager.Launcher).ToList()
            };
            // Runs after the initializer, so SecretData picks up the Name already set.
            viewModel.SetAccess(secret.Id, secret.Access);
            secretServerNodes[viewModel.Id] = (serverId, secret.FolderId);
            // For Location, a folder Servers inside Prod has FolderPath Prod, giving Prod\Servers;
            // a top-level folder Prod gives \Prod, which is trimmed to Prod.
            var values = viewModel.ColumnValues;
            values[SecretColumns.Name] = secret.Name;
            values[SecretColumns.Type] = template?.Name ?? secret.TemplateName;
            // The path of the secret's own folder, also when it is listed outside it (a search, shared secrets).
            values[SecretColumns.Location] = entities.GetValueOrDefault($"{serverId}/folder/{secret.FolderId}") is { } folder ? $"{folder.FolderPath}\\{folder.Name}".TrimStart('\\') : viewModel.FolderPath;
            values[SecretColumns.Host] = secret.Fields.FirstOrDefault(field => field.Name == "Machine")?.Value;
            values[SecretColumns.Favorite] = false;
            // Without LastAccessed the key is left unset, so the column reads as null.
            if (secret.LastAccessed.HasValue)
            {
                values[SecretColumns.LastAccessed] = secret.LastAccessed.Value;
            }
            return viewModel;
        }
    }
}
