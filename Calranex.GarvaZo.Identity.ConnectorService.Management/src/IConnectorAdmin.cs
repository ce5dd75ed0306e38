/*
 * Public entry points for connector management. IConnectorManager holds the service address and
 * the connector id and opens sessions. IConnectorSession is one session: it lists organizations,
 * hands out the directory sync context, and offers password, secret, SSO and OAuth code logins. A
 * session is disposable and reports through IsTerminated.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using Calranex.GarvaZo.Identity.ConnectorService.Management.DryRun;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IConnectorManager
    {
        Uri ServiceUri { get; set; }

        byte[] ConnectorId { get; }

        /// <summary>
        /// Both Login overloads are obsolete with error set to false, so existing callers still
        /// compile with only a warning.
        /// </summary>
        [Obsolete("Login is deprecated, please use CreateSession instead.", false)]
        IConnectorSession Login(string userid, string password);

        [Obsolete("Login is deprecated, please use CreateSession instead.", false)]
        IConnectorSession Login(string userid, byte[] secret);

        /// <summary>
        /// Takes only an email, not credentials. Sign-in then goes through the session's own Login,
        /// SSOLogin or OAuthCodeLogin members.
        /// </summary>
        IConnectorSession CreateSession(string email);

        bool NeedGlobalLogin();

        void RestConfigServiceUri(Uri uri);

        void ResetConfig();
    }

    public interface IConnectorSession : IDisposable
    {
        /// <summary>
        /// Settable, unlike most session members. Reset takes the organization id as a string
        /// instead of bytes.
        /// </summary>
        byte[] OrgId { get; set; }

        bool IsTerminated { get; }

        bool IsFederatedSSO { get; }

        string SSOCookieName { get; }

        string SSORedirectURL { get; }

        string SLORedirectURL { get; }

        string GlobalSSORedirectURL { get; }

        string AuthorizationCodeURL { get; }

        string AuthorizationCodeURLWithOrg { get; }

        string ScimMeURL { get; }

        void Reset(string orgId);

        string UserName { get; }

        IDirSyncContext GetDirSyncContext();

        IList<IOrganization> GetOrganizations();

        void Logout();
        /// <summary>
        /// Call back to SSO login with token and cookie
        /// </summary>
        void SSOLogin(string token, string cookieHeader);

        /// <summary>
        /// Call back to OAuth login
        /// </summary>
        string OAuthCodeLogin(string code, string cookieHeader);

        void Login(string userid, string password);
        
        void Login(string userid, byte[] secret);
    }
}
