/*
 * Supplies the entry-by-entry uploader with lines read from an LDIF file through a StreamReader,
 * and with a plugin runner built from the Plugins set on the base. Init runs on the first payload
 * request: it opens the reader through OpenLdif, which consumes the version line, and then creates
 * the runner from whatever Plugins holds at that moment.
 */
using System;
using System.IO;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    [Serializable]
    public class DirSyncUploadInfo4ZipSingleWithHybrid : DirSyncUploadInfo4ZipSingle
    {
        private const int VERSION = 2;
        private StreamReader _reader;
        private string _file;
        private DirSyncPluginRunner _pluginRunner;
        private bool _eof;

        public DirSyncUploadInfo4ZipSingleWithHybrid(string file, string digestAlgorithm, byte[] digestKey)
            : base(file, digestAlgorithm, digestKey)
        {
            _file = file;
        }

        public override int Version
        {
            get { return VERSION; }
        }
        
        protected override void Init()
        {
            this.InitSource();
            this.InitPluginRunner();
        }

        protected override bool HasRemaining()
        {
            return !_eof;
        }

        internal override DirSyncPluginRunner PluginRunner
        {
            get { return _pluginRunner; }
        }

        protected override string DoReadLine()
        {
            var line = _reader.ReadLine();
            // End of input is known only after a read returns null, so HasRemaining stays true
            // until then.
            _eof = (line == null);
            return line;
        }

        public override void Dispose()
        {
            if (_pluginRunner != null)
            {
                _pluginRunner.Dispose();
            }
            // The reader is closed before base.Dispose deletes the source file, so the file is no
            // longer held open at that point.
            if (_reader != null)
            {
                _reader.Close();
                _reader.Dispose();
                _reader = null;
            }
            base.Dispose();
        }

        #region private methods

        private void InitSource()
        {
            _reader = this.OpenLdif(_file);            
        }

        private void InitPluginRunner()
        {
            _pluginRunner = new DirSyncPluginRunner(this.Plugins);
        }

        #endregion
    }
}
