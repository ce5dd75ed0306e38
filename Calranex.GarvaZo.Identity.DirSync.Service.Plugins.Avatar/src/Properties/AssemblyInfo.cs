using System.Reflection;
using System.Runtime.InteropServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

[assembly: AssemblyTitle("DirSyncPluginAvatar")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany(ProductInfo.CompanyName)]
[assembly: AssemblyProduct(ProductInfo.ProductName)]
[assembly: AssemblyCopyright(ProductInfo.Copyright)]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion(ProductInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(ProductInfo.FileVersion)]
[assembly: AssemblyInformationalVersion(ProductInfo.AssemblyInformationalVersion)]
