using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

// DirSync.InitDirSync logs ProductName and ProductVersion of this file at start.
[assembly: AssemblyTitle("DirSyncService")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany(ProductInfo.CompanyName)]
[assembly: AssemblyProduct(ProductInfo.ProductName)]
[assembly: AssemblyCopyright(ProductInfo.Copyright)]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]
[assembly: AssemblyVersion(ProductInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(ProductInfo.FileVersion)]
[assembly: AssemblyInformationalVersion(ProductInfo.AssemblyInformationalVersion)]
// The tests drive the message handling, the GUID cache and the LDIF writer as the service does.
[assembly: InternalsVisibleTo("Service.Tests")]
