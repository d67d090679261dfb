using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Plugin.JsonLocalization;
using MvvmCross.ViewModels;

namespace Dratanor.ConnectionManager.Core.Localization
{
    /// <summary>
    /// Loads the localized texts: one JSON table per view model (named after the view model type)
    /// plus the shared tables of enum names and error messages. English texts live in
    /// "Texts/{table}.json", other languages in "Texts/{culture}/{table}.json". A culture without
    /// texts falls back to its neutral culture ("de" for "de-AT"), then to English.
    /// </summary>
    public class TextProviderBuilder : MvxTextProviderBuilder
    {
        public const string RootFolder = "Texts";
        public const string EnumsTable = "Enums";
        public const string ErrorsTable = "Errors";

        private readonly Dictionary<string, string> resourceFiles;

        public TextProviderBuilder() : base(App.TextNamespace, RootFolder)
        {
            resourceFiles = typeof(App).Assembly.GetTypes()
                .Where(type => typeof(IMvxViewModel).IsAssignableFrom(type) && !type.IsAbstract && !type.IsGenericTypeDefinition)
                .Select(type => type.Name)
                .Concat(new[] { EnumsTable, ErrorsTable })
                .Distinct()
                .ToDictionary(name => name, name => name);
        }

        protected override IDictionary<string, string> ResourceFiles => resourceFiles;

        /// <summary>
        /// The localization actually loaded (null when English).
        /// </summary>
        public string LoadedLocalization { get; private set; }

        public override void LoadResources(string whichLocalization)
        {
            LoadedLocalization = FindLocalization(whichLocalization);
            base.LoadResources(LoadedLocalization);
        }

        /// <summary>
        /// The culture itself when it has texts, else its neutral culture when that has texts, else
        /// null (English).
        /// </summary>
        private string FindLocalization(string cultureName)
        {
            foreach (var candidate in Candidates(cultureName))
            {
                if (ResourceFiles.Values.Any(file => ResourceLoader.ResourceExists(GetResourceFilePath(candidate, file))))
                {
                    return candidate;
                }
            }
            return null;
        }

        private static IEnumerable<string> Candidates(string cultureName)
        {
            if (string.IsNullOrWhiteSpace(cultureName))
            {
                yield break;
            }
            CultureInfo culture;
            try
            {
                culture = CultureInfo.GetCultureInfo(cultureName.Replace('_', '-'));
            }
            catch (CultureNotFoundException)
            {
                yield break;
            }
            while (culture != null && !string.IsNullOrEmpty(culture.Name))
            {
                if (culture.TwoLetterISOLanguageName.Equals("en", StringComparison.OrdinalIgnoreCase))
                {
                    // English is the default table.
                    yield break;
                }
                yield return culture.Name;
                culture = culture.Parent;
            }
        }
    }
}
