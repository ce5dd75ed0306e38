/*
 * Converts between the web-service enums of ConnectorWebServiceV1 and the API enums. Each ToApi
 * overload maps a web-service value to its API counterpart, and each ToWebService overload maps
 * the other way; the compiler picks the overload from the argument's enum type. Every conversion
 * is a switch with one explicit case per member, so nothing depends on names or numbers lining up.
 * All conversions but the return-code one send unmatched values to MakeException. The class holds
 * no state, so calls can come in any order from any thread.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using WebReturnCode = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ReturnCode;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal {
  /// <summary>
  /// Maps enum values between the web-service form and the API form. Most unmapped values throw a
  /// ServiceException rather than falling back to a default.
  /// </summary>
  internal static class EnumConverter {
    /// <summary>
    /// Only the two sync event types convert. FullSync and IncrementalSync here are API EventType
    /// members, not Command members with the same names.
    /// </summary>
    internal static EventType ToApi(CloudConnector.Common.ConnectorWebServiceV1.EventType type) {
      switch (type) {
        case CloudConnector.Common.ConnectorWebServiceV1.EventType.LDS_FULL_SYNC:
          return EventType.FullSync;
        case CloudConnector.Common.ConnectorWebServiceV1.EventType.LDS_INCR_SYNC:
          return EventType.IncrementalSync;
        default:
          // Any other event type the service reports, including a numeric value cast to the enum,
          // becomes a ServiceException for the caller.
          throw MakeException(type);
      }
    }

    /// <summary>
    /// Five connector states map one to one. FAIL_AUTHENTICATION becomes FailedAuthentication, so
    /// the names are not a mechanical case change.
    /// </summary>
    internal static Status ToApi(CloudConnector.Common.ConnectorWebServiceV1.ConnectorStatus type) {
      switch (type) {
        case CloudConnector.Common.ConnectorWebServiceV1.ConnectorStatus.FAIL_AUTHENTICATION:
          return Status.FailedAuthentication;
        case CloudConnector.Common.ConnectorWebServiceV1.ConnectorStatus.MISSED_MULTIPLE_TIMES:
          return Status.MissedMultipleTimes;
        case CloudConnector.Common.ConnectorWebServiceV1.ConnectorStatus.MISSED_ONCE:
          return Status.MissedOnce;
        case CloudConnector.Common.ConnectorWebServiceV1.ConnectorStatus.NEVER_CONNECTED:
          return Status.NeverConnected;
        case CloudConnector.Common.ConnectorWebServiceV1.ConnectorStatus.NORMAL:
          return Status.Normal;
        default:
          throw MakeException(type);
      }
    }

    /// <summary>
    /// The web name ADMIN becomes Administrator in the API. Issuers other than ADMIN and SYSTEM
    /// throw.
    /// </summary>
    internal static IssuerType ToApi(CloudConnector.Common.ConnectorWebServiceV1.IssuerType type) {
      switch (type) {
        case CloudConnector.Common.ConnectorWebServiceV1.IssuerType.ADMIN:
          return IssuerType.Administrator;
        case CloudConnector.Common.ConnectorWebServiceV1.IssuerType.SYSTEM:
          return IssuerType.System;
        default:
          throw MakeException(type);
      }
    }

    /// <summary>
    /// This is the only converter that does not throw: a return code it does not know becomes
    /// UnsupportedByApi, so new service codes don't break callers.
    /// </summary>
    internal static ReturnCode ToApi(WebReturnCode type) {
      // Web codes are camelCase and API codes are PascalCase. Each of the 22 pairs is listed
      // explicitly; for example successWithWarnings maps to SuccessWithWarnings. A new API member
      // needs its own case here, or it is never produced.
      switch (type) {
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.abandoned:
          return ReturnCode.Abandoned;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.aborted:
          return ReturnCode.Aborted;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.ack:
          return ReturnCode.Ack;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.deprecated:
          return ReturnCode.Deprecated;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.failure:
          return ReturnCode.Failure;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.illegalArgument:
          return ReturnCode.IllegalArgument;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.more:
          return ReturnCode.More;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.noSuchOrganization:
          return ReturnCode.NoSuchOrganization;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.noSuchTask:
          return ReturnCode.NoSuchTask;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.notSupported:
          return ReturnCode.NotSupported;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.operationInProgress:
          return ReturnCode.OperationInProgress;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.permissionDenied:
          return ReturnCode.PermissionDenied;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.protocolError:
          return ReturnCode.ProtocolError;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.scheduled:
          return ReturnCode.Scheduled;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.serviceSpecificReturn:
          return ReturnCode.ServiceSpecificReturn;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.serviceUnavailable:
          return ReturnCode.ServiceUnavailable;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.sessionExpired:
          return ReturnCode.SessionExpired;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.success:
          return ReturnCode.Success;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.successWithErrors:
          return ReturnCode.SuccessWithErrors;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.successWithWarnings:
          return ReturnCode.SuccessWithWarnings;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.taskTypeMismatch:
          return ReturnCode.TaskTypeMismatch;
        case CloudConnector.Common.ConnectorWebServiceV1.ReturnCode.unknownMessageType:
          return ReturnCode.UnknownMessageType;
        default:
          // UnsupportedByApi exists only on the API side. No ToWebService overload for return
          // codes is defined in this class, so this value cannot be converted back.
          return ReturnCode.UnsupportedByApi;
      }
    }

    /// <summary>
    /// dirSync is the only service type with a case. Any other service type the service returns
    /// makes this conversion throw.
    /// </summary>
    internal static ServiceType ToApi(CloudConnector.Common.ConnectorWebServiceV1.ServiceType type) {
      switch (type) {
        case CloudConnector.Common.ConnectorWebServiceV1.ServiceType.dirSync:
          return ServiceType.DirSync;
        default:
          throw MakeException(type);
      }
    }

    /// <summary>
    /// This reads a mode as ServiceMode. Setting a mode goes through ToWebService(Mode), which
    /// returns a ServiceCommand, so the read and write paths do not share one web-service type.
    /// </summary>
    internal static Mode ToApi(CloudConnector.Common.ConnectorWebServiceV1.ServiceMode mode) {
      switch (mode) {
        case CloudConnector.Common.ConnectorWebServiceV1.ServiceMode.DISABLED:
          return Mode.Disabled;
        case CloudConnector.Common.ConnectorWebServiceV1.ServiceMode.ENABLED:
          return Mode.Enabled;
        case CloudConnector.Common.ConnectorWebServiceV1.ServiceMode.PAUSED:
          return Mode.Paused;
        default:
          throw MakeException(mode);
      }
    }

    /// <summary>
    /// This overload and ToWebService(LogLevel) are exact inverses. For example, DEBUG becomes
    /// Debug, which becomes DEBUG again. Adding a level means adding a case to both.
    /// </summary>
    internal static LogLevel ToApi(CloudConnector.Common.ConnectorWebServiceV1.LogLevel level) {
      switch (level) {
        case CloudConnector.Common.ConnectorWebServiceV1.LogLevel.DEBUG:
          return LogLevel.Debug;
        case CloudConnector.Common.ConnectorWebServiceV1.LogLevel.INFO:
          return LogLevel.Info;
        case CloudConnector.Common.ConnectorWebServiceV1.LogLevel.WARN:
          return LogLevel.Warn;
        case CloudConnector.Common.ConnectorWebServiceV1.LogLevel.ERROR:
          return LogLevel.Error;
        default:
          throw MakeException(level);
      }
    }

    /// <summary>
    /// The bare LogLevel in this parameter is the API enum; the web-service one is written out with
    /// its full path. An undefined API value throws rather than being sent.
    /// </summary>
    internal static CloudConnector.Common.ConnectorWebServiceV1.LogLevel ToWebService(LogLevel level) {
      switch (level) {
        case LogLevel.Debug:
          return CloudConnector.Common.ConnectorWebServiceV1.LogLevel.DEBUG;
        case LogLevel.Info:
          return CloudConnector.Common.ConnectorWebServiceV1.LogLevel.INFO;
        case LogLevel.Warn:
          return CloudConnector.Common.ConnectorWebServiceV1.LogLevel.WARN;
        case LogLevel.Error:
          return CloudConnector.Common.ConnectorWebServiceV1.LogLevel.ERROR;
        default:
          throw MakeException(level);
      }
    }

    /// <summary>
    /// Only the two sync commands have a web form; any other Command value throws.
    /// </summary>
    internal static CloudConnector.Common.ConnectorWebServiceV1.ServiceCommand ToWebService(Command command) {
      // This has the same ServiceCommand return type as ToWebService(Mode). The argument's type
      // (Command or Mode) decides which overload runs.
      switch (command) {
        case Command.FullSync:
          return CloudConnector.Common.ConnectorWebServiceV1.ServiceCommand.DO_FULL_SYNC;
        case Command.IncrementalSync:
          return CloudConnector.Common.ConnectorWebServiceV1.ServiceCommand.DO_INCR_SYNC;
        default:
          throw MakeException(command);
      }
    }

    /// <summary>
    /// A mode is sent as a command, so setting a mode issues DISABLE, ENABLE or PAUSE.
    /// </summary>
    internal static CloudConnector.Common.ConnectorWebServiceV1.ServiceCommand ToWebService(Mode mode) {
      // This sends DISABLE, ENABLE or PAUSE. It is the reverse of the mode mapping in
      // ToApi(ServiceMode), apart from the change of web-service type.
      switch (mode) {
        case Mode.Disabled:
          return CloudConnector.Common.ConnectorWebServiceV1.ServiceCommand.DISABLE;
        case Mode.Enabled:
          return CloudConnector.Common.ConnectorWebServiceV1.ServiceCommand.ENABLE;
        case Mode.Paused:
          return CloudConnector.Common.ConnectorWebServiceV1.ServiceCommand.PAUSE;
        default:
          throw MakeException(mode);
      }
    }

    /// <summary>
    /// Unknown is a real value on both sides and is mapped directly; only values outside the four
    /// listed throw.
    /// </summary>
    internal static IdentityStoreType ToApi(CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType storeType) {
      switch (storeType) {
        case CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.ActiveDirectory:
          return IdentityStoreType.ActiveDirectory;
        case CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.Unknown:
          return IdentityStoreType.Unknown;
        case CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.ADDS:
          return IdentityStoreType.ADDS;
        case CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.ADLDS:
          return IdentityStoreType.ADLDS;
        default:
          throw MakeException(storeType);
      }
    }

    /// <summary>
    /// This mirrors ToApi(IdentityStoreType) case for case. Unknown is sent as the web-service
    /// Unknown and does not throw.
    /// </summary>
    internal static CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType ToWebService(IdentityStoreType storeType) {
      switch (storeType) {
        case IdentityStoreType.ActiveDirectory:
          return CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.ActiveDirectory;
        case IdentityStoreType.Unknown:
          return CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.Unknown;
        case IdentityStoreType.ADDS:
          return CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.ADDS;
        case IdentityStoreType.ADLDS:
          return CloudConnector.Common.ConnectorWebServiceV1.IdentityStoreType.ADLDS;
        default:
          throw MakeException(storeType);
      }
    }

    /// <summary>
    /// ItemChoiceType tells whether an item holds a literal "from" value or an expression. Both
    /// directions must keep the same two members.
    /// </summary>
    internal static FromType ToApi(ItemChoiceType storeType) {
      // ItemChoiceType is written unqualified and comes in through the using directive. Its member
      // names match FromType exactly: from maps to from, and fromExpr maps to fromExpr.
      switch (storeType) {
        case CloudConnector.Common.ConnectorWebServiceV1.ItemChoiceType.from:
          return FromType.from;
        case CloudConnector.Common.ConnectorWebServiceV1.ItemChoiceType.fromExpr:
          return FromType.fromExpr;
        default:
          throw MakeException(storeType);
      }
    }

    /// <summary>
    /// This is the inverse of ToApi(ItemChoiceType). Both switches must keep the same two members,
    /// or a value can be read but not written back.
    /// </summary>
    internal static ItemChoiceType ToWebService(FromType type) {
      switch (type) {
        case FromType.from:
          return ItemChoiceType.from;
        case FromType.fromExpr:
          return ItemChoiceType.fromExpr;
        default:
          throw MakeException(type);
      }
    }

    /// <summary>
    /// The message includes the enum type name and the value, for example "Invalid LogLevel: 7" for
    /// an undefined number cast to the enum.
    /// </summary>
    private static ServiceException MakeException(object obj) {
      // Type.Name gives the simple type name without its namespace. A bad web-service LogLevel and
      // a bad API LogLevel therefore produce the same "Invalid LogLevel" prefix. The value part is
      // the enum's string form: the member name for a defined value, or the number for an
      // undefined one.
      return new ServiceException("Invalid " + obj.GetType().Name + ": " + obj);
    }
  } // end of class: EnumConverter
} // end of namespace: Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
