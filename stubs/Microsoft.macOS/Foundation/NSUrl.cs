// Stands in for Foundation.NSUrl, NSUrlRequest, NSUrlRequestCachePolicy, NSUrlResponse,
// NSHttpUrlResponse and NSUrlConnection of Apple's platform assembly: URLs over System.Uri and a
// synchronous request over HttpClient.
using System;
using System.IO;
using System.Net.Http;
using ObjCRuntime;

namespace Foundation
{
    [Register ("NSURL", true)]
    public class NSUrl : NSObject
    {
        readonly Uri uri;

        public NSUrl (string urlString)
        {
            if (urlString is null)
                throw new ArgumentNullException (nameof (urlString));
            Uri.TryCreate (urlString, UriKind.RelativeOrAbsolute, out uri);
            AbsoluteString = urlString;
        }

        NSUrl (Uri uri, string text)
        {
            this.uri = uri;
            AbsoluteString = text;
        }

        public static NSUrl FromFilename (string path)
        {
            if (path is null)
                return null;
            var full = System.IO.Path.GetFullPath (path);
            var fileUri = new Uri (full);
            return new NSUrl (fileUri, fileUri.AbsoluteUri);
        }

        public static NSUrl FromString (string s) => s is null ? null : new NSUrl (s);

        public virtual string AbsoluteString { get; }

        public virtual string Path => uri is not null && uri.IsAbsoluteUri ? Uri.UnescapeDataString (uri.AbsolutePath) : AbsoluteString;

        public virtual string Scheme => uri is not null && uri.IsAbsoluteUri ? uri.Scheme : null;

        public virtual string Host => uri is not null && uri.IsAbsoluteUri ? uri.Host : null;

        public virtual string Query => uri is not null && uri.IsAbsoluteUri ? uri.Query.TrimStart ('?') : null;

        public virtual bool IsFileUrl => uri is not null && uri.IsAbsoluteUri && uri.IsFile;

        public string LastPathComponent => System.IO.Path.GetFileName (Path);

        internal Uri Uri => uri;

        public override string Description => AbsoluteString;

        public static implicit operator Uri (NSUrl url) => url?.uri;

        public static implicit operator NSUrl (Uri uri) => uri is null ? null : new NSUrl (uri, uri.OriginalString);
    }

    public enum NSUrlRequestCachePolicy : ulong
    {
        UseProtocolCachePolicy = 0,
        ReloadIgnoringLocalCacheData = 1,
        ReloadIgnoringCacheData = ReloadIgnoringLocalCacheData,
        ReturnCacheDataElseLoad = 2,
        ReturnCacheDataDoNotLoad = 3,
    }

    [Register ("NSURLRequest", true)]
    public class NSUrlRequest : NSObject
    {
        public NSUrlRequest (NSUrl url) : this (url, NSUrlRequestCachePolicy.UseProtocolCachePolicy, 60)
        {
        }

        public NSUrlRequest (NSUrl url, NSUrlRequestCachePolicy cachePolicy, double timeoutInterval)
        {
            Url = url;
            CachePolicy = cachePolicy;
            TimeoutInterval = timeoutInterval;
        }

        public NSUrl Url { get; }

        public NSUrlRequestCachePolicy CachePolicy { get; }

        public double TimeoutInterval { get; }

        public virtual string HttpMethod { get; set; } = "GET";
    }

    [Register ("NSURLResponse", true)]
    public class NSUrlResponse : NSObject
    {
        public NSUrlResponse (NSUrl url, string mimeType, long expectedContentLength)
        {
            Url = url;
            MimeType = mimeType;
            ExpectedContentLength = expectedContentLength;
        }

        public NSUrl Url { get; }

        public string MimeType { get; }

        public long ExpectedContentLength { get; }
    }

    [Register ("NSHTTPURLResponse", true)]
    public class NSHttpUrlResponse : NSUrlResponse
    {
        public NSHttpUrlResponse (NSUrl url, nint statusCode, string mimeType, long expectedContentLength) : base (url, mimeType, expectedContentLength)
        {
            StatusCode = statusCode;
        }

        public virtual nint StatusCode { get; }
    }

    [Register ("NSURLConnection", true)]
    public class NSUrlConnection : NSObject
    {
        /// <summary>Loads the request's URL and waits for the answer (file URLs are read from disk).</summary>
        public static NSData SendSynchronousRequest (NSUrlRequest request, out NSUrlResponse response, out NSError error)
        {
            response = null;
            error = null;
            var url = request?.Url;
            try {
                if (url?.Uri is null || !url.Uri.IsAbsoluteUri)
                    throw new ArgumentException ("unsupported URL");
                if (url.IsFileUrl) {
                    var bytes = File.ReadAllBytes (url.Path);
                    // File URLs always report application/octet-stream here, with no type guessed
                    // from the file name.
                    response = new NSUrlResponse (url, "application/octet-stream", bytes.Length);
                    return NSData.FromArray (bytes);
                }
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds (request.TimeoutInterval > 0 ? request.TimeoutInterval : 60) };
                using var message = new HttpRequestMessage (new HttpMethod (request.HttpMethod ?? "GET"), url.Uri);
                // Only this policy changes the request. The others have no effect, because
                // requests here never go through a URL cache the way the platform's do.
                if (request.CachePolicy == NSUrlRequestCachePolicy.ReloadIgnoringCacheData)
                    message.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue { NoCache = true };
                using var answer = client.Send (message);
                var content = answer.Content.ReadAsByteArrayAsync ().GetAwaiter ().GetResult ();
                response = new NSHttpUrlResponse (url, (nint) (int) answer.StatusCode, answer.Content.Headers.ContentType?.MediaType, content.Length);
                return NSData.FromArray (content);
            } catch (Exception e) {
                // Every failure, whether a missing file or an HTTP timeout, reports code -1004
                // here, while the platform chooses the NSURLErrorDomain code from the cause.
                error = new NSError (new NSString ("NSURLErrorDomain"), -1004, new NSDictionary (NSError.LocalizedDescriptionKey, new NSString (e.Message)));
                return null;
            }
        }
    }
}
