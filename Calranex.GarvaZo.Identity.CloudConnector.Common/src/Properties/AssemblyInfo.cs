using System.Reflection;
using System.Runtime.InteropServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

// The version texts come from ProductInfo; ConnectorWS sends the product version at login.
[assembly: AssemblyTitle("CloudConnectorCommon")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany(ProductInfo.CompanyName)]
[assembly: AssemblyProduct(ProductInfo.ProductName)]
[assembly: AssemblyCopyright(ProductInfo.Copyright)]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion(ProductInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(ProductInfo.FileVersion)]
[assembly: AssemblyInformationalVersion(ProductInfo.AssemblyInformationalVersion)]
