namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    /// <summary>
    /// Why a sync was abandoned. None means it was not abandoned.
    /// </summary>
    public enum AbandonType
    {
        /// <summary>
        /// No exception
        /// </summary>
        None,
        /// <summary>
        /// Bad cookie
        /// </summary>
        BadCookie,
    }
}
