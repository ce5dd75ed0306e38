using System;

namespace Calranex.GarvaZo.Identity.DirSync.Tools.DirSyncDiagnosticTool {
    /// <summary>
    /// One entry of the attribute test combos: the name shown in the list and the test that runs
    /// for it, given the base path of the chosen server.
    /// </summary>
    public class SpecifiedAttribute {

        private readonly Action<string> verify;

        public SpecifiedAttribute(string attributeName, Action<string> verify) {
            AttributeName = attributeName;
            this.verify = verify;
        }

        public string AttributeName { get; private set; }

        public void VerifyAttribute(string basePath) {
            verify(basePath);
        }
    }
}
