// Stands in for the MvvmCross JsonLocalization plugin: IMvxTextProviderBuilder and MvxTextProviderBuilder,
// which read one JSON object of name/text pairs per type key through IMvxResourceLoader.
using System;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using MvvmCross.Base;
using MvvmCross.Localization;
using MvvmCross.Logging;

namespace MvvmCross.Plugin.JsonLocalization
{
    public interface IMvxTextProviderBuilder
    {
        IMvxTextProvider TextProvider { get; }

        /// <summary>
        /// Loads the default texts, then lays the given localization's texts over them.
        /// </summary>
        void LoadResources(string whichLocalization);
    }

    /// <summary>
    /// A subclass names the files (ResourceFiles: type key to file name). The default text of type key
    /// K is read from "{rootFolder}/{file}.json", a localization L from "{rootFolder}/{L}/{file}.json"
    /// (see GetResourceFilePath). A missing localized file leaves the default texts in place.
    /// </summary>
    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        private readonly string generalNamespaceKey;
        private readonly string rootFolderForResources;
        private readonly MvxDictionaryTextProvider textProvider;

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources, bool maskErrors = true)
        {
            this.generalNamespaceKey = generalNamespaceKey;
            this.rootFolderForResources = rootFolderForResources;
            textProvider = new MvxDictionaryTextProvider(maskErrors);
        }

        public IMvxTextProvider TextProvider => textProvider;

        protected abstract IDictionary<string, string> ResourceFiles { get; }

        private IMvxResourceLoader resourceLoader;

        protected IMvxResourceLoader ResourceLoader
        {
            get => resourceLoader ??= Mvx.IoCProvider.Resolve<IMvxResourceLoader>();
            set => resourceLoader = value;
        }

        public virtual void LoadResources(string whichLocalization)
        {
            textProvider.Clear();
            foreach (var file in ResourceFiles)
            {
                LoadFile(file.Key, GetResourceFilePath(null, file.Value), true);
                if (!string.IsNullOrEmpty(whichLocalization))
                {
                    LoadFile(file.Key, GetResourceFilePath(whichLocalization, file.Value), false);
                }
            }
        }

        protected virtual string GetResourceFilePath(string whichLocalizationFolder, string whichFile)
        {
            return string.IsNullOrEmpty(whichLocalizationFolder)
                ? $"{rootFolderForResources}/{whichFile}.json"
                : $"{rootFolderForResources}/{whichLocalizationFolder}/{whichFile}.json";
        }

        private void LoadFile(string typeKey, string path, bool required)
        {
            var json = ResourceLoader.GetTextResource(path);
            if (json == null)
            {
                if (required)
                {
                    MvxLogHost.Default.LogWarning("Text resource {Path} not found", path);
                }
                return;
            }
            var entries = JsonSerializer.Deserialize<Dictionary<string, string>>(json, new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            foreach (var entry in entries ?? new Dictionary<string, string>())
            {
                textProvider.AddOrReplace(generalNamespaceKey, typeKey, entry.Key, entry.Value);
            }
        }
    }
}
