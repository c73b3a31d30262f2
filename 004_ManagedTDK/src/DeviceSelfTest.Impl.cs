/*
 * Starts a short or extended device self-test through the toolkit, then polls the self-test log
 * every pollMilliseconds until one of three things happens: the drive reports no test running, the
 * log can't be read, or cancel is seen. execute runs doWork and then runWorkerCompleted, either on
 * a BackgroundWorker or directly on the caller's thread. doWork takes the device's semaphore and
 * runWorkerCompleted releases it, so the two must run as a pair. The verdict comes from the first
 * used entry that GetPreviousResults decodes from the same log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Runs a short or extended device self-test and follows it in the self-test log (NVMe log
    /// page 06h) until it ends. cancel aborts the running test at the next poll.
    /// </summary>
    public partial class DeviceSelfTest
    {
        /// <summary>
        /// Wait between log reads while the test runs, so the log is read about five times a
        /// second.
        /// </summary>
        private const int pollMilliseconds = 200;

        public unsafe DeviceSelfTest(Device device, DeviceSelfTestBase.TypeEnum type, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            if (this.device == null)
            {
                // Thrown before any native object is created; onFinalize skips the null pointer
                // that is left.
                throw new NullReferenceException("Null device parameter.");
            }

            this.selfTestType = type;
            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;
            // The self-test and its log are the NVMe Device Self-test command's.
            this.CanEnable = device.IsNVMe;

            // Native feature object owned by this instance; onFinalize destroys it.
            this.driveSelfTest = tdk.features.drive_self_test.DriveSelfTest.Create(device.getDevice());

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~DeviceSelfTest()
        {
            Dispose(false);
        }

        public override void execute()
        {
            this.Fail = false;
            this.Pass = false;
            this.Progress = 0;

            if (this.worker != null)
            {
                // A second execute while the worker is still busy starts nothing, though Pass,
                // Fail and Progress above have already been reset.
                if (!this.worker.IsBusy)
                {
                    this.IsCanceled = false;
                    this.IsComplete = false;
                    this.IsRunning = true;

                    this.OnStarted();

                    worker.RunWorkerAsync();
                }
            }
            else
            {
                this.IsCanceled = false;
                // Both steps run here on the caller's thread, so execute returns only after the
                // test has ended and OnStopped has been raised.
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        public override void cancel()
        {
            // Only a flag: doWork checks it at the top of each poll, so the abort is sent within
            // about one poll interval.
            this.IsCanceled = true;
        }

        public override StatusBase GetPreviousResults(out IEnumerable<ResultData> resultData)
        {
            var results = new List<ResultData>();
            var status = readLog(out byte[] log);
            if (status.IsSuccess)
            {
                // The log holds 20 result entries of 28 bytes after a 4-byte header, so entry 0
                // sits at offset 4 and entry 19 at 536.
                for (int i = 0; i < 20; i++)
                {
                    int entry = 4 + 28 * i;
                    // The low nibble of an entry's first byte is the result and the high nibble is
                    // the test type; unused slots are skipped, but later ones are still read.
                    var result = ConvertResultEnum((byte)(log[entry] & 0x0F));
                    if (result == ResultEnum.EntryNotUsed)
                    {
                        continue;
                    }
                    // Bits 0 to 3 of this byte say whether the namespace ID, failing LBA, status
                    // code type and status code fields hold data.
                    byte valid = log[entry + 2];
                    results.Add(new ResultData
                    {
                        TestType = ConvertTestTypeEnum((byte)(log[entry] >> 4)),
                        Result = result,
                        SegmentNumber = log[entry + 1],
                        PowerOnHours = BitConverter.ToInt64(log, entry + 4),
                        NamespaceIdentifierValid = (valid & 0x01) != 0,
                        NamespaceIdentifier = BitConverter.ToInt32(log, entry + 12),
                        FailingLbaValid = (valid & 0x02) != 0,
                        FailingLba = BitConverter.ToInt64(log, entry + 16),
                        StatusCodeTypeValid = (valid & 0x04) != 0,
                        StatusCodeType = log[entry + 24],
                        StatusCodeValid = (valid & 0x08) != 0,
                        StatusCode = log[entry + 25],
                    });
                }
            }
            // When the read fails, the list is empty and the failing status is returned.
            resultData = results;
            return status;
        }

        private unsafe Status readLog(out byte[] log)
        {
            var status = new Status();
            // The toolkit gives the size, and fixed pins the array so the native read can write
            // into it directly.
            log = new byte[tdk.features.drive_self_test.DriveSelfTest.LogSize];
            fixed (byte* buffer = log)
            {
                driveSelfTest->ReadLog(status.getStatus(), buffer, (uint)log.Length);
            }
            return status;
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            // Blocks until no other operation holds this device's semaphore; runWorkerCompleted
            // releases it.
            device.getSemaphore().Wait();

            var status = new Status();
            byte code = selfTestType == TypeEnum.Extended ? tdk.features.drive_self_test.DriveSelfTest.Extended : tdk.features.drive_self_test.DriveSelfTest.Short;
            // If the start fails, status is unsuccessful and the loop is skipped, leaving Progress
            // at 0.
            driveSelfTest->Start(status.getStatus(), code);

            while (status.IsSuccess)
            {
                if (this.IsCanceled)
                {
                    // Abort reuses status, so the run's Status ends up holding the abort command's
                    // result.
                    driveSelfTest->Start(status.getStatus(), tdk.features.drive_self_test.DriveSelfTest.Abort);
                    break;
                }
                var logStatus = readLog(out byte[] log);
                if (!logStatus.IsSuccess)
                {
                    // A failed log read becomes the run's status, so runWorkerCompleted reports
                    // failure.
                    status = logStatus;
                    break;
                }
                // Byte 0 holds the running test, byte 1 its completion; 0 means it has ended.
                if (log[0] == 0)
                {
                    this.Progress = 100;
                    break;
                }
                // Otherwise byte 1 is the percent done; a value of 42 shows as Progress 42 until
                // the next read.
                this.Progress = log[1];
                Thread.Sleep(pollMilliseconds);
            }
            this.Status = status;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The run passes when the test ended without errors; the newest log entry is this run's.
            bool passed = false;
            // A canceled or failed run never reads the log for a verdict.
            if (this.Status != null && this.Status.IsSuccess && !this.IsCanceled)
            {
                IEnumerable<ResultData> results;
                if (GetPreviousResults(out results).IsSuccess)
                {
                    foreach (var result in results)
                    {
                        // Only the first decoded entry is looked at.
                        passed = result.Result == ResultEnum.NoErrors;
                        break;
                    }
                }
            }
            this.Pass = passed;
            // A canceled run ends with both Pass and Fail false; Fail is set when a run ends with
            // any result other than NoErrors or its log can't be read.
            this.Fail = !passed && !this.IsCanceled;
            this.IsComplete = true;
            this.IsRunning = false;
            // Released before OnStopped, so a handler that starts another operation on this drive
            // does not wait on it.
            device.getSemaphore().Release();
            this.OnStopped();
        }

        private unsafe void onFinalize()
        {
            if (driveSelfTest != null)
            {
                // Setting the pointer to null afterwards makes a second call do nothing.
                tdk.features.drive_self_test.DriveSelfTest.Destroy(driveSelfTest);
                driveSelfTest = null;
            }
        }
    }
}
