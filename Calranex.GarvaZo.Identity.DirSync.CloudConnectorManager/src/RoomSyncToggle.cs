namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    /// <summary>
    /// The room sync feature toggle; turning it on or off calls the given action with true or false.
    /// </summary>
    class RoomSyncToggle : FeatureToggle
    {
        public RoomSyncToggle(bool isOpen)
            : base(isOpen)
        {
        }

        public ToggleAction ToggleActionDelegate { private get; set; }

        public override void TrunOn()
        {
            if (ToggleActionDelegate != null)
            {
                ToggleActionDelegate(true);
            }
        }

        public override void TrunOff()
        {
            if (ToggleActionDelegate != null)
            {
                ToggleActionDelegate(false);
            }
        }
    }
}
