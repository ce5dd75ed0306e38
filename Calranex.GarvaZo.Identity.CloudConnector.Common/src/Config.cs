using System;
using System.Configuration;
using System.Globalization;
using System.Net;
using Microsoft.Win32;
using System.Reflection;
using System.IO;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{

    /// <summary>
    /// Class to hold the Common configuration.
    /// from between .CONFIG files.
    /// </summary>
    public static class Config
    {
	#region public interface

	/// <summary>
	/// Authentication level setting.
	/// </summary>
	/// <remarks>
	/// Reads the value from a persistent store.
	/// Either the overridden value or the standard configuration value.
	///
	/// Sets the value to a persistent store.
	/// It will either create a new configuration setting
	/// or overwrite an existing configuration setting.
	/// </remarks>
	public static int ADAuthLevel
	{
	    // The stored value is masked with 225, so only bits set in 225 survive; a stored 2 (bit
	    // not in 225) reads back as 0, and 257 reads back as 1.
	    get { int authLevel = Conf.GetAppIntVal(ADAuthLevelTag, DefaultADAuthLevel);
		// change to match the Authentication Types - filters out any non-standard bits
		authLevel &= DefaultADAuthLevel;
		return authLevel;
            }
	    // The raw value is stored unmasked; masking happens only on read.
	    set { Conf.SetAppVal(ADAuthLevelTag, value.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>
	/// Service path not stored in config file, because it can
        /// change (since admin can move the installation directory).
	///
	/// It is up to the individual service to set this item on startup.
	/// </summary>
	public static BasePath BasePathDelegate
	{
	    // When no delegate is set, GetConfigFilePath falls back to the registry and then to the
	    // assembly directory.
	    get { return basePathDelegate; }
	    set { basePathDelegate = value; }
	}

	/// <summary>
	/// ConnectorServiceUri is the URL of the server that we
	/// talk to for updates and status.
	///
	/// Get the value from a persistent store.
	///
	/// Sets the value to a persistent store.
	/// It will either create a new configuration setting
	/// or overwrite an existing configuration setting.
	/// </summary>
	public static Uri ConnectorServiceUri
	{
            // Returns null when the setting is missing, empty or not an absolute URI, so callers
            // must handle null.
            get {
                Uri ConnectorUri = null;
                string CnctrSvcURI = Conf.GetAppVal( ConnectorServiceUriTag );
                if ( ( string.IsNullOrEmpty( CnctrSvcURI ) ) ||
                     !Uri.TryCreate( CnctrSvcURI, UriKind.Absolute, out ConnectorUri ) ) {
                    ConnectorUri = null;
                }
                return ConnectorUri;
            }
	    // Throws on a null value before anything is written.
	    set { Conf.SetAppVal( ConnectorServiceUriTag, value.ToString() ); }
	}

	/// <summary>
	/// Use configuration to construct a web proxy, if required.
	/// </summary>
	/// <returns>null if use proxy server is false</returns>
	public static WebProxy ConnectorWebProxy
	{
	    // With the proxy flag on but no address, the proxy falls back to the service user's system
	    // proxy settings; the stored proxy credentials are not applied here.
	    get {
		WebProxy wp = null;
		if (UseProxyServer)
		{
		    string wpAddr = WebProxyAddress;
		    wp = String.IsNullOrEmpty(wpAddr)
			? WebProxy.GetDefaultProxy()        // default - uses configured IE proxy settings of service user
			: new WebProxy("http://" + wpAddr);
		}
		return wp;
	    }
	}

	public static RegistryKey RegKey4DirSyncService
	{
	    get
	    {
		// Returns null when the service key is absent; callers must check before reading values.
		RegistryKey regKey = Registry.LocalMachine;
		// if this key changes or is removed, garvazo-launcher will break, be graceful!
		return regKey.OpenSubKey("System\\CurrentControlSet\\Services\\CalranexDirSync");
	    }
	}

	public static String DirSyncServicePath
	{
	    get {
		RegistryKey regKey = RegKey4DirSyncService;
		// ImagePath is usually quoted, so one leading and one trailing quote are stripped; values
		// of two characters or fewer are treated as absent.
		string path = regKey != null ? (string) regKey.GetValue("ImagePath") : null;

		// if path extends beyond the expected starting point ' "xxxx" ', then trim the remainder off..
		if (path != null && path.Length > 2)
		{
		    if (path.StartsWith("\"")) { path = path.Substring(1); }
		    if (path.EndsWith("\"")) { path = path.Substring(0, path.Length - 1); }
		    return path;
		}
		return null;
	    }
	}

	/// <summary>
	/// Organization identifier
	/// </summary>
	public static byte[] OrganizationIdentifier
	{
	    // Stored and read as a byte array rather than text, unlike the other settings.
	    get { return Conf.GetAppByteArrayVal(OrganizationIdentifierTag); }
	    set { Conf.SetAppVal(OrganizationIdentifierTag, value); }
	}

	/// <summary>
	/// Bound AD domain.
	/// </summary>
	/// <remarks>
	/// Get or set bound AD domain in the configuration file.
	/// </remarks>
	public static string BoundDomain
	{
	    get { return Conf.GetAppVal(BoundDomainTag); }
	    set { Conf.SetAppVal(BoundDomainTag, value); }
	}

	/// <summary>
	/// Gets or sets the SOAP decompression value.
	///
	/// Get the value from a persistent store.
	/// The value is either the overridden value or the standard configuration value.
	///
	/// Sets the value to a persistent store.
	/// It will either create a new configuration setting
	/// or overwrite an existing configuration setting.
	/// </summary>
	public static bool SoapEnableDecompression
	{
	    get { return Conf.GetAppBoolVal( SoapEnableDecompressionTag, false ); }
	    set { Conf.SetAppVal( SoapEnableDecompressionTag, value.ToString() ); }
	}

	/// <summary>
	/// Gets or sets the SOAP timeout value
	///
	/// Get the value from a persistent store.
	/// The value is either the overridden value or the standard configuration value.
	///
	/// Sets the value to a persistent store.
	/// It will either create a new configuration setting
	/// or overwrite an existing configuration setting.
	/// </summary>
	public static int SoapTimeout
	{
	    get { return Conf.GetAppIntVal(SoapTimeoutTag, DefaultSoapTimeout); }
	    set { Conf.SetAppVal(SoapTimeoutTag, value.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>
	/// Gets or sets the value to trust all certificates
	///
	/// Get the value from a persistent store.
	/// The value is either the overridden value or the standard configuration value.
	///
	/// Sets the value to a persistent store.
	/// It will either create a new configuration setting
	/// or overwrite an existing configuration setting.
	/// </summary>
	public static bool TrustAllCertificates
	{
	    get { return Conf.GetAppBoolVal(TrustAllCertsTag, false); }
	    set { Conf.SetAppVal(TrustAllCertsTag, value.ToString()); }
	}

        #endregion

	#region internal interface

	/// <summary>
	/// Each access may reload the file if it changed on disk, so the returned object can differ
	/// between calls.
	/// </summary>
	internal static System.Configuration.Configuration ConnectorConfiguration
	{
	    get { SetConfig(); return config; }
	}

	#endregion
	#region private interface

	// variables
	private static System.Configuration.Configuration config = null;
        private static ConfigSetting conf;
        /// <summary>
        /// Guards the reload check so concurrent callers do not swap config and conf halfway
        /// through.
        /// </summary>
        private static object fileCheckLock = new object();
        private static string configFilePath = null;
	private static BasePath basePathDelegate;

	/// <summary>
	/// Last write time of the config file when it was last loaded, compared on each access to
	/// detect edits.
	/// </summary>
	private static long lastModifiedTicks;

        // constants
        // config field names
        private const string SoapTimeoutTag = "SOAPTimeout";
        private const string OrganizationIdentifierTag = "OrganizationIdentifier";
        private const string ConnectorServiceUriTag = "ConnectorServiceURI";
        private const string UseProxyServerTag = "UseProxyServer";
        private const string ProxyServerAddressTag = "ProxyServerAddress";
        private const string ProxyServerPortTag = "ProxyServerPort";
	private const string TrustAllCertsTag = "TrustAllCerts";
        private const string ADAuthLevelTag = "ADAuthLevel";

        // constants
        private const String ExeFile = "CloudConnectorCommon.dll";
        private const string SoapEnableDecompressionTag = "SOAPEnableDecompression";
	private const string BoundDomainTag = "BoundDomain";
	private const string ProxyUserNameTag = "WebProxyUN";
	private const string ProxyUserPasswordTag = "WebProxyUP";
	private const string AvatarUserNameTag = "AvatarUN";
	private const string AvatarUserPasswordTag = "AvatarUP";
	private const string NeedAvatarUserTag = "NeedAvatarUser";
	private const string NeedRecommandAutoUpdateTag = "NeedRecommandAutoUpdate";
	private const string EnableLDAPSTag = "EnableLDAPS";
	private const string EnableTroubleShootingTag = "EnableTroubleShooting";

	// default values
	private const int DefaultADAuthLevel = 225;
	/// <summary>
	/// In milliseconds, that is 100 seconds.
	/// </summary>
	private const int DefaultSoapTimeout = 100000;
	private const int NormativeHttpPort = 80;
        #region properties - to config file

	private static ConfigSetting Conf
	{
	    // Every read and write goes through SetConfig, so edits made outside the process are
	    // picked up before the value is used.
	    get { SetConfig(); return conf; }
	}

	private static string ConfigFilePath
	{
	    get
	    {
		if (configFilePath == null)
		{
		    // Cached after the first call; a BasePathDelegate set later does not change the
		    // resolved path.
		    configFilePath = GetConfigFilePath(ExeFile) + ".config";
		}
		return configFilePath;
	    }
	}

        private static string ProxyServerAddress
	{
	    get { return Conf.GetAppVal( ProxyServerAddressTag ); }
	    set { Conf.SetAppVal( ProxyServerAddressTag, value ); }
	}

	private static int ProxyServerPort
	{
	    get { return Conf.GetAppIntVal( ProxyServerPortTag, 0 ); }
	    set { Conf.SetAppVal(ProxyServerPortTag, value.ToString(CultureInfo.InvariantCulture)); }
	}

	private static bool UseProxyServer
	{
	    get { return Conf.GetAppBoolVal( UseProxyServerTag, false ); }
	    set { Conf.SetAppVal(UseProxyServerTag, value.ToString()); }
	}

	private static string WebProxyAddress
	{
	    get
	    {
		string addr = null;
		if (UseProxyServer)
		{
		    var wpAddr = ProxyServerAddress;
		    var port = ProxyServerPort;
		    // A missing address yields an empty string, which ConnectorWebProxy treats as "use
		    // system proxy".
		    if (wpAddr == null) { addr = string.Empty; }
		    else switch (port)
		    {
		    // The prompt specifically wants port 80 specified.
		    // Which means the default port 0 _or_ port 80 are situations where ":80" shouldn't be appended.
		    // Unfortunately this means this gui has more intelligence than the November 2013 signed off AD cloud
		    // dirsync wireframes - but I'm going with their prompt text instead of the specified wireframe.
		    case 0:
		    // Port 0 (unset) and port 80 both give the bare address; for example host "px" with
		    // port 8080 gives "px:8080", with port 80 just "px".
		    case NormativeHttpPort:
			addr = wpAddr;  // a more compatible text format for external utilities
			break;
		    default:
			addr = wpAddr + ":" + port;
			break;
		    }
		}
		// Null when the proxy is disabled.
		return addr;
	    }
	}

	public static string WebProxyUserName
	{
	    get { return Conf.GetAppVal( ProxyUserNameTag ); }
	    set { Conf.SetAppVal( ProxyUserNameTag, value ); }
	}

	public static string WebProxyUserPassword
	{
	    get { return Conf.GetAppVal( ProxyUserPasswordTag ); }
	    set { Conf.SetAppVal( ProxyUserPasswordTag, value ); }
	}
	public static string AvatarUserName
	{
	    get { return Conf.GetAppVal( AvatarUserNameTag ); }
	    set { Conf.SetAppVal( AvatarUserNameTag, value ); }
	}
	public static string AvatarUserPwd
	{
	    get { return Conf.GetAppVal( AvatarUserPasswordTag ); }
	    set { Conf.SetAppVal( AvatarUserPasswordTag, value ); }
	}
	/// <summary>
	/// Removes both keys; nothing is persisted until Save is called.
	/// </summary>
	public static void RemoveAvatarUserCredential()
	{
	    Conf.RemoveAppKey( AvatarUserNameTag );
	    Conf.RemoveAppKey( AvatarUserPasswordTag );
	}

	/// <summary>
	/// Get or set the "need avatar user" status, which determines if the CDS
	/// creates an avatar user.
	/// </summary>
	public static bool NeedAvatarUser
	{
	    get { return Conf.GetAppBoolVal( NeedAvatarUserTag, false ); }
	    set { Conf.SetAppVal( NeedAvatarUserTag, value.ToString() ); }
	}

	/// <summary>
	/// Get or set the "recommend auto update" status; null when not set
	/// or not a valid boolean.
	/// </summary>
	public static bool? NeedRecommandAutoUpdate
	{
	    get
	    {
		// Null distinguishes "never set" from an explicit false, unlike the bool settings that
		// default to false.
		bool bOut = false;
		string val = Conf.GetAppVal( NeedRecommandAutoUpdateTag );
		if ( val == null ||
		     !Boolean.TryParse( val, out bOut ) ) {
		    return null;
		}
		return bOut;
	    }
	    // Setting null stores an empty string, which reads back as null.
	    set { Conf.SetAppVal( NeedRecommandAutoUpdateTag, value.ToString() ); }
	}
	/// <summary>
	/// Clear recommand auto status
	/// </summary>
	public static void RemoveRecommandAutoStatus()
	{
	    Conf.RemoveAppKey( NeedRecommandAutoUpdateTag );
	}

	/// <summary>
	/// Gets or sets the value to enable LDAPS
	///
	/// Get the value from a persistent store.
	/// The value is either the overridden value or the standard configuration value.
	///
	/// Sets the value to a persistent store.
	/// It will either create a new configuration setting
	/// or overwrite an existing configuration setting.
	/// </summary>
	public static bool? EnableLDAPS
	{
	    get
	    {
		bool bOut = false;
		string val = Conf.GetAppVal( EnableLDAPSTag );
		if ( val == null ||
		     !Boolean.TryParse( val, out bOut ) ) {
		    return null;
		}
		return bOut;
	    }
	    set { Conf.SetAppVal( EnableLDAPSTag, value.ToString() ); }
	}

	/// <summary>
	/// Get or set the "enable troubleshooting" status, which determines if the dirsyc has adding logs
	///
	/// </summary>
	public static bool EnableTroubleShooting
	{
	    get
	    {
	    	bool bOut = false;
	    	string val = Conf.GetAppVal( EnableTroubleShootingTag );
	    	// Unlike EnableLDAPS, a missing or unparsable value collapses to false.
	    	if ( val == null ||
	    	     !Boolean.TryParse( val, out bOut ) ) {
	    	    return false;
	    	}
	    	return bOut;
	    }
	    set { Conf.SetAppVal( EnableTroubleShootingTag, value.ToString() ); }
	}
        #endregion

        #region public methods

        public static string GetConfigFilePath(String exeFileName)
	{
	    // if current service path is known, use it
	    var basePath = BasePathDelegate==null ? null : BasePathDelegate();
	    // The delegate's directory has priority over every other source.
	    if (!String.IsNullOrEmpty(basePath)) return Path.Combine(basePath, exeFileName);

	    // find directory using window registry - note: we cannot use AppDomain.CurrentDomain.BaseDirectory since this code is run from a different executable than cloudconnectorservice.exe
	    basePath = DirSyncServicePath;
	    if (basePath != null)
	    {
		// The service image path points to the executable, so its directory is kept with the
		// trailing slash and the file name appended.
		int lastSlash = basePath.LastIndexOf('\\');
		if (lastSlash > 0) return basePath.Substring(0, lastSlash + 1) + exeFileName;
	    }

	    // else go conservative - choose path based on this config file's directory
	    basePath = Assembly.GetExecutingAssembly().Location;
	    // Last resort: the directory of this assembly. Null when it has no directory part.
	    if (basePath == null) return null;
	    string assemblyDir = Path.GetDirectoryName(basePath);
	    return !String.IsNullOrEmpty(assemblyDir) ? Path.Combine(assemblyDir, exeFileName) : null;
	}

	/// <summary>
	/// Save the configuration using configuration manager
	/// </summary>
	public static void Save()
	{
	    // Only modified sections are written back.
	    ConnectorConfiguration.Save(ConfigurationSaveMode.Modified);
	}

	/// <summary>
	/// Save the configuration using configuration manager
	/// </summary>
	public static void SaveAs(string FileName)
	{
	    ConnectorConfiguration.SaveAs(FileName, ConfigurationSaveMode.Modified);
	}
	#endregion
	#region private methods

	/// <summary>
	/// Internal worker function - create a configuration of the correct type and assign it
	/// to our internal static variable
	/// </summary>
	private static void SetConfig()
	{
            // reconstruct the config file name
            var configFileMap = new ExeConfigurationFileMap { ExeConfigFilename = ConfigFilePath };

	    FileInfo fileInfo;
	    // A missing file also forces a reload, since its write time cannot be compared
	    // meaningfully.
	    lock (fileCheckLock) {
		fileInfo = new FileInfo(ConfigFilePath);
		var currentModifiedDateTimeTicks = fileInfo.LastWriteTime.Ticks;
		// Load only when config hasn't been loaded before or where the file has been updated
		if (config == null || !fileInfo.Exists || currentModifiedDateTimeTicks > lastModifiedTicks) {
		    // open/reopen the configuration file
		    config = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
		    conf = new ConfigSetting(config);

		    // record our new last modified time
		    lastModifiedTicks = currentModifiedDateTimeTicks;
		}
	    }
	    // Runs on every access, outside the lock.
	    ConfigurationManager.RefreshSection("appSettings");
	}

        #endregion

	#endregion
    }
}
