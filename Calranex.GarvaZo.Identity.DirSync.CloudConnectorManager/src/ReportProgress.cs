/*
 * Declares two callbacks: one takes a message string, the other an open flag.
 */
namespace Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager
{
    public delegate void ReportProgress(string message);

    public delegate void ToggleAction(bool isOpen);
}
