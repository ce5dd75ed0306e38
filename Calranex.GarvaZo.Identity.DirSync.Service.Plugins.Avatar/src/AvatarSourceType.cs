namespace Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar
{
    /// <summary>
    /// Where the avatar image comes from; the configuration key 'type' holds the name.
    /// </summary>
    public enum AvatarSourceType
    {
        /// <summary>
        /// The image is held in an attribute of the AD entry.
        /// </summary>
        AD,

        /// <summary>
        /// The image is downloaded from an address built from the pattern.
        /// </summary>
        Web
    }
}
