// Stands in for Security.SecKeyChain, SecRecord, SecKind and SecStatusCode of Apple's platform
// assembly: a keychain of generic passwords kept in a file of the user's (mode 600), matched by
// service and account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Foundation;

namespace Security
{
    public enum SecKind
    {
        InternetPassword,
        GenericPassword,
        Certificate,
        Key,
        Identity,
    }

    public enum SecStatusCode
    {
        Success = 0,
        Param = -50,
        UserCanceled = -128,
        DuplicateItem = -25299,
        ItemNotFound = -25300,
        IO = -36,
    }

    public class SecRecord : IDisposable
    {
        public SecRecord (SecKind secKind)
        {
            Kind = secKind;
        }

        public SecKind Kind { get; }

        public string Account { get; set; }

        public string Service { get; set; }

        public string Label { get; set; }

        public string Description { get; set; }

        public NSData ValueData { get; set; }

        public NSData Generic { get; set; }

        public void Dispose ()
        {
        }
    }

    public static class SecKeyChain
    {
        sealed class Item
        {
            public SecKind Kind { get; set; }
            public string Service { get; set; }
            public string Account { get; set; }
            public string Label { get; set; }
            public string Value { get; set; }
        }

        static readonly object sync = new object ();

        /// <summary>Where the items are kept: $DRATANOR_KEYCHAIN, else a file in the user's data folder.</summary>
        static string StorePath {
            get {
                var configured = Environment.GetEnvironmentVariable ("DRATANOR_KEYCHAIN");
                if (!string.IsNullOrEmpty (configured))
                    return configured;
                var folder = Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                return Path.Combine (folder, "dratanor-keychain.json");
            }
        }

        static List<Item> Load ()
        {
            var path = StorePath;
            if (!File.Exists (path))
                return new List<Item> ();
            try {
                return JsonSerializer.Deserialize<List<Item>> (File.ReadAllText (path)) ?? new List<Item> ();
            } catch (JsonException) {
                return new List<Item> ();
            }
        }

        static void Save (List<Item> items)
        {
            var path = StorePath;
            Directory.CreateDirectory (Path.GetDirectoryName (path));
            File.WriteAllText (path, JsonSerializer.Serialize (items));
            if (!OperatingSystem.IsWindows ())
                File.SetUnixFileMode (path, UnixFileMode.UserRead | UnixFileMode.UserWrite);
        }

        static bool Matches (Item item, SecRecord query) => item.Kind == query.Kind
            && (query.Service is null || item.Service == query.Service)
            && (query.Account is null || item.Account == query.Account)
            && (query.Label is null || item.Label == query.Label);

        public static SecStatusCode Add (SecRecord record)
        {
            if (record is null)
                return SecStatusCode.Param;
            lock (sync) {
                var items = Load ();
                if (items.Any (item => item.Kind == record.Kind && item.Service == record.Service && item.Account == record.Account))
                    return SecStatusCode.DuplicateItem;
                // Only kind, service, account, label and value are kept, so a record's Description
                // and Generic are dropped and a query returns them as null. The platform keychain
                // stores both attributes with the item.
                items.Add (new Item {
                    Kind = record.Kind,
                    Service = record.Service,
                    Account = record.Account,
                    Label = record.Label,
                    Value = Convert.ToBase64String (record.ValueData?.ToArray () ?? Array.Empty<byte> ()),
                });
                Save (items);
                return SecStatusCode.Success;
            }
        }

        public static SecRecord QueryAsRecord (SecRecord query, out SecStatusCode result)
        {
            lock (sync) {
                var found = Load ().FirstOrDefault (item => Matches (item, query));
                if (found is null) {
                    result = SecStatusCode.ItemNotFound;
                    return null;
                }
                result = SecStatusCode.Success;
                return new SecRecord (found.Kind) {
                    Service = found.Service,
                    Account = found.Account,
                    Label = found.Label,
                    ValueData = NSData.FromArray (Convert.FromBase64String (found.Value ?? string.Empty)),
                };
            }
        }

        public static SecStatusCode Remove (SecRecord record)
        {
            if (record is null)
                return SecStatusCode.Param;
            lock (sync) {
                var items = Load ();
                var removed = items.RemoveAll (item => Matches (item, record));
                if (removed == 0)
                    return SecStatusCode.ItemNotFound;
                Save (items);
                return SecStatusCode.Success;
            }
        }
    }
}
