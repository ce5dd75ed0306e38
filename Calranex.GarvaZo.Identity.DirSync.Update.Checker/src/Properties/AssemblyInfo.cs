using System.Reflection;
using System.Runtime.InteropServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

[assembly: AssemblyTitle("DirSyncUpdateChecker")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany(ProductInfo.CompanyName)]
[assembly: AssemblyProduct(ProductInfo.ProductName)]
[assembly: AssemblyCopyright(ProductInfo.Copyright)]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion(ProductInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(ProductInfo.FileVersion)]
[assembly: AssemblyInformationalVersion(ProductInfo.AssemblyInformationalVersion)]

// log4net reads its settings from this program's .config file (DirSyncUpdateChecker.exe.config).
[assembly: log4net.Config.XmlConfigurator]
