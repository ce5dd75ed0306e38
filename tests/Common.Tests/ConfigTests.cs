using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Config keeps its settings in CloudConnectorCommon.dll.config beside CloudConnectorCommon.dll
    /// (copied into this project's bin\). Each test puts the shipped file back afterwards.
    /// </summary>
    public class ConfigTests : IDisposable
    {
        private static DateTime stamp;
        private readonly string file =
            Path.Combine(Path.GetDirectoryName(typeof(Config).Assembly.Location), "CloudConnectorCommon.dll.config");
        private readonly byte[] shipped;

        public ConfigTests()
        {
            shipped = File.ReadAllBytes(file);
            if (stamp == default(DateTime))
            {
                stamp = File.GetLastWriteTime(file);
            }
        }

        public void Dispose()
        {
            File.WriteAllBytes(file, shipped);
            Touch();
        }

        // Config reloads the file only when its write time moves past the one it last read.
        private void Touch()
        {
            stamp = (stamp > DateTime.Now ? stamp : DateTime.Now).AddMinutes(1);
            File.SetLastWriteTime(file, stamp);
        }

        // Edits the file as an administrator would; a null value removes the key.
        private void SetInFile(string key, string value)
        {
            XDocument doc = XDocument.Load(file);
            XElement settings = doc.Root.Element("appSettings");
            settings.Elements("add").Where(e => (string)e.Attribute("key") == key).Remove();
            if (value != null)
            {
                settings.Add(new XElement("add", new XAttribute("key", key), new XAttribute("value", value)));
            }
            doc.Save(file);
            Touch();
        }

        private string ValueInFile(string key)
        {
            XElement add = XDocument.Load(file).Descendants("add").FirstOrDefault(e => (string)e.Attribute("key") == key);
            return add == null ? null : (string)add.Attribute("value");
        }

        [Fact]
        public void SettingsAreReadFromTheFileBesideTheAssembly()
        {
            Assert.Equal(file, Config.GetConfigFilePath("CloudConnectorCommon.dll") + ".config");
            Assert.Equal(new Uri(ValueInFile("ConnectorServiceURI")), Config.ConnectorServiceUri);
        }

        [Fact]
        public void SavedSettingsAreWrittenToTheFileAndEditsOnDiskAreReadAgain()
        {
            Config.ConnectorServiceUri = new Uri("http://127.0.0.1:18080/Other-v1_0/");
            Config.OrganizationIdentifier = new byte[] { 1, 2, 3 };
            Config.Save();

            Assert.Equal("http://127.0.0.1:18080/Other-v1_0/", ValueInFile("ConnectorServiceURI"));
            Assert.Equal("AQID", ValueInFile("OrganizationIdentifier"));

            SetInFile("SOAPTimeout", "5000");
            Assert.Equal(5000, Config.SoapTimeout);
            Assert.Equal(new byte[] { 1, 2, 3 }, Config.OrganizationIdentifier);
        }

        /// <summary>
        /// Values are checked on reading: ADAuthLevel keeps only the bits of 225, a service URI that
        /// is not absolute reads as unset, an organization id that is not base64 throws, and the
        /// yes/no settings tell "unset" apart only where they are nullable.
        /// </summary>
        [Fact]
        public void StoredValuesAreCheckedOnReading()
        {
            Config.ADAuthLevel = 257;
            Assert.Equal(1, Config.ADAuthLevel);
            Config.ADAuthLevel = 2;
            Assert.Equal(0, Config.ADAuthLevel);

            SetInFile("ConnectorServiceURI", "SynchronizationService-v1_0/");
            Assert.Null(Config.ConnectorServiceUri);

            SetInFile("OrganizationIdentifier", "not base64!");
            Assert.Throws<CloudConnectorException>(() => Config.OrganizationIdentifier);
            Config.OrganizationIdentifier = new byte[0];
            Assert.Null(Config.OrganizationIdentifier);

            SetInFile("EnableLDAPS", null);
            SetInFile("EnableTroubleShooting", null);
            Assert.Null(Config.EnableLDAPS);
            Assert.False(Config.EnableTroubleShooting);
            SetInFile("EnableLDAPS", "yes");
            Assert.Null(Config.EnableLDAPS);
        }
    }
}
