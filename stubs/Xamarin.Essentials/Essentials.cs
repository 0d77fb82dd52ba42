// Stand-in for the Xamarin.Essentials members the app calls: its netstandard build throws for
// SecureStorage and Connectivity off a phone. SecureStorage keeps its values in a file in the
// personal folder; Connectivity looks at the machine's network interfaces.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly object Lock = new object();

        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "securestorage.xml");

        static XDocument Load()
        {
            return File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("storage"));
        }

        static XElement Find(XDocument doc, string key)
        {
            return doc.Root.Elements("item").FirstOrDefault(e => (string)e.Attribute("key") == key);
        }

        public static Task<string> GetAsync(string key)
        {
            lock (Lock)
            {
                return Task.FromResult(Find(Load(), key)?.Value);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (Lock)
            {
                var doc = Load();
                Find(doc, key)?.Remove();
                doc.Root.Add(new XElement("item", new XAttribute("key", key), value));
                doc.Save(FilePath);
                return Task.CompletedTask;
            }
        }

        public static bool Remove(string key)
        {
            lock (Lock)
            {
                var doc = Load();
                var item = Find(doc, key);
                if (item == null)
                {
                    return false;
                }
                item.Remove();
                doc.Save(FilePath);
                return true;
            }
        }
    }

    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        /// <summary>
        /// Internet when any interface other than loopback is up.
        /// </summary>
        public static NetworkAccess NetworkAccess =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                ? NetworkAccess.Internet
                : NetworkAccess.None;
    }
}
