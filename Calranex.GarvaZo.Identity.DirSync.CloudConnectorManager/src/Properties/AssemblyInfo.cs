using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Calranex.GarvaZo.Identity.CloudConnector.Common;

[assembly: AssemblyTitle("CloudConnectorManager")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany(ProductInfo.CompanyName)]
[assembly: AssemblyProduct(ProductInfo.ProductName)]
[assembly: AssemblyCopyright(ProductInfo.Copyright)]
[assembly: ComVisible(false)]
[assembly: CLSCompliant(true)]
[assembly: AssemblyVersion(ProductInfo.AssemblyVersion)]
[assembly: AssemblyFileVersion(ProductInfo.FileVersion)]
[assembly: AssemblyInformationalVersion(ProductInfo.AssemblyInformationalVersion)]
// The tests check the manager's schedule, filter and e-mail rules and its configuration-check verdicts.
[assembly: InternalsVisibleTo("Manager.Tests")]
