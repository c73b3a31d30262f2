using System;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    public partial class Status
    {
        private string message;

        /// <summary>A status with the given category and code, e.g. for the status code tables.</summary>
        public unsafe Status(int category, int code, string message)
            : this()
        {
            status->Set(category, code);
            this.message = message;
        }

        ~Status()
        {
            Dispose(false);
        }

        /// <summary>The message given at construction, or else the toolkit's text for the code.</summary>
        public override unsafe string Message
        {
            get { return string.IsNullOrEmpty(message) ? status->GetMessage() : message; }
        }

        /// <summary>The native status a toolkit call fills in.</summary>
        internal unsafe tdk.core.Status* getStatus()
        {
            return status;
        }

        public override string ToString()
        {
            return $"{Category}:{Code} {Message}";
        }

        private unsafe void onFinalize()
        {
            if (status != null)
            {
                tdk.core.Status.Destroy(status);
                status = null;
            }
        }
    }
}
