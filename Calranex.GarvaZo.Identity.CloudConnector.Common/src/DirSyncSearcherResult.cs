/*
 * Holds the outcome of a search run: whether it succeeded, the exception if it failed, how many
 * objects it counted, the cookie returned at its end, and whether it timed out. Each property is a
 * plain read-write wrapper over its field, and IsTimeout starts as false.
 */
using System;

namespace Calranex.GarvaZo.Identity.CloudConnector.Common
{
    public class DirSyncSearcherResult
    {
        private bool _isSuccess;
        public bool IsSuccess
        {
            get { return _isSuccess; }
            set { _isSuccess = value; }
        }

        private Exception _error;

        public Exception Error
        {
            get { return _error; }
            set { _error = value; }
        }

        private int _totalNumObjects;

        public int TotalNumObjects
        {
            get { return _totalNumObjects; }
            set { _totalNumObjects = value; }
        }

        private byte[] _endCookie;

        public byte[] EndCookie
        {
            get { return _endCookie; }
            set { _endCookie = value; }
        }

        private bool isTimeout = false;

        public bool IsTimeout
        {
            get { return isTimeout; }
            set { isTimeout = value; }
        }
    }
}
