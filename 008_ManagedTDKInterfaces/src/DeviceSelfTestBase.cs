/*
 * Base for a self-test feature that reports earlier test runs: GetPreviousResults hands back one
 * ResultData per entry and returns a status for the query.
 */
using System.Collections.Generic;

namespace ManagedTDK.Interfaces
{
    public abstract class DeviceSelfTestBase : FeatureBase
    {
        public enum TypeEnum
        {
            Short, Extended, VendorSpecific, Unknown
        }
        public enum ResultEnum
        {
            NoErrors,
            AbortedCommand,
            AbortedControllerReset,
            AbortedRemovalNs,
            AbortedFormatNvme,
            TestError,
            FailedUnknownSegment,
            FailedSegment,
            AbortedUnknown,
            AbortedSanitize,
            EntryNotUsed,
            Unknown
        }
        /// <summary>
        /// Namespace, failing LBA, status code type and status code each come with a Valid flag.
        /// Read a value only when its flag is true, since an unset field is simply zero.
        /// </summary>
        public struct ResultData
        {
            public DeviceSelfTestBase.TypeEnum TestType;
            public DeviceSelfTestBase.ResultEnum Result;
            public byte SegmentNumber;
            public long PowerOnHours;

            public bool NamespaceIdentifierValid;
            public int NamespaceIdentifier;

            public bool FailingLbaValid;
            public long FailingLba;

            public bool StatusCodeTypeValid;
            public byte StatusCodeType;
            public bool StatusCodeValid;
            public byte StatusCode;
        }

        public abstract StatusBase GetPreviousResults(out IEnumerable<ResultData> resultData);
    }
}
