/*
 * Data for one step of a linked update chain: the texts shown for it, a progress weight, the work
 * to run, an optional rollback with its text, and the following step; FailedFlow adds a callback
 * taking an error message.
 */
using System;

namespace Calranex.GarvaZo.Identity.DirSync.Update.Lib
{
    class Constants
    {
        public const string TITLE = "Updating Calranex Directory Connector";
    }

    class UpdateFlow
    {
        internal UpdateFlow()
        {
            Last = false;
            PhaseDetail = "";
            CancelDetail = "";
        }
        internal string Phase { get; set; }
        internal string PhaseDetail { get; set; }
        internal int Duration { get; set; }
        /// <summary>
        /// A null Next ends the chain.
        /// </summary>
        internal UpdateFlow Next { get; set; }
        internal Action Action { get; set; }
        internal bool Last { get; set; }
        internal Action Cancel { get; set; }
        internal string CancelDetail { get; set; }

        
    }

    class FailedFlow : UpdateFlow
    {
        private Action<string> m_failedAction;
        public Action<string> FailedAction
        {
            get { return m_failedAction; }
            set { m_failedAction = value; }
        }
    }
}
