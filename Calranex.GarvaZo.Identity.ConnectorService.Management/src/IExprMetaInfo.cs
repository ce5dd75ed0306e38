/*
 * Describes what attribute expressions may use. IAttributeExprMetaData lists operators, each with
 * a Level, and functions, each with named parameters that may be optional. Operators and functions
 * share the name, description and samples of IBaseExprInfo.
 */
using System.Collections.Generic;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IBaseExprInfo
    {
        string Name { get; }
        string Description { get; }
        IList<string> Samples { get; }
    }

    public interface IExprOpeartorInfo : IBaseExprInfo
    {
        int Level { get; }
    }

    public interface IFunctionParameter
    {
        string Name { get; }
        string Description { get; }
        bool Optional { get; }
    }

    public interface IExprFunctionInfo : IBaseExprInfo
    {
        IList<IFunctionParameter> Parms { get; }
    }

    public interface IAttributeExprMetaData
    {
        List<IExprOpeartorInfo> Opeartors { get; }
        IList<IExprFunctionInfo> Functions { get; }
    }
}
