/*
 * Abstract switch: a subclass supplies the on and off actions, and the flag fixed at construction
 * picks which one runs.
 */
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    abstract class FeatureToggle
    {
        private bool _isOpen;

        public abstract void TrunOn();
        public abstract void TrunOff();

        public FeatureToggle(bool isOpen)
        {
            _isOpen = isOpen;
        }

        /// <summary>
        /// Runs exactly one of the two actions per call.
        /// </summary>
        public void TrrigerToogle()
        {
            if (_isOpen)
            {
                TrunOn();
                return;
            }
            TrunOff();
        }
    }   
}
