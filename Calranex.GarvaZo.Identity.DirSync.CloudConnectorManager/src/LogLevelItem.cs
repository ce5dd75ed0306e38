using Calranex.GarvaZo.Identity.ConnectorService.Management;

namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// A log level entry of the log level combo box.
    /// </summary>
    internal class LogLevelItem
    {
        private readonly string _text;

        public LogLevelItem(string text, LogLevel value)
        {
            _text = text;
            Value = value;
        }

        public LogLevel Value { get; private set; }

        public override string ToString()
        {
            return _text;
        }
    }
}
