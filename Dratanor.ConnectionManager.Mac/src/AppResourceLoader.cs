/*
 * Loads resources embedded in this assembly for the MvvmCross resource loader plugin, turning a
 * slash-separated path into manifest-name form and matching it by case-insensitive suffix.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;
using MvvmCross.Plugin.ResourceLoader;


namespace Dratanor.ConnectionManager.Mac
{
    public class AppResourceLoader : MvxResourceLoader
    {
        static readonly Assembly AppAssembly = typeof(AppResourceLoader).Assembly;

        public override void GetResourceStream(string resourcePath, Action<Stream> streamAction)
        {
            if (string.IsNullOrEmpty(resourcePath))
            {
                throw new ArgumentException("resourcePath");
            }

            // For example, "Text/en-US/app.json" becomes "Text.en_US.app.json".
            var fileName = resourcePath.Replace('/', '.').Replace('-', '_');


            var stream = GetEmbeddedResourceStream(AppAssembly, fileName);
            streamAction.Invoke(stream);
        }

        private Stream GetEmbeddedResourceStream(Assembly assembly, string resourceFileName)
        {
            // The first name ending with the converted path wins; if none matches, the action is
            // handed a null stream.
            var fullFileName = assembly.GetManifestResourceNames().FirstOrDefault(x => x.EndsWith(resourceFileName, StringComparison.InvariantCultureIgnoreCase));

            return fullFileName == null ? null : assembly.GetManifestResourceStream(fullFileName);
        }
    }
}
