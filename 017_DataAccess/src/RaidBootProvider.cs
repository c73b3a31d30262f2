/*
 * Exposes the toolkit's RAID boot support to the domain layer and wraps each toolkit status in an
 * IOperationStatus built by the injected factory. Calls pass straight through. GetStatus also
 * translates the toolkit's state into RaidBootStatus, and Revert calls the toolkit's Rollback.
 */
using System;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Booting from a RAID volume, over the toolkit's RAID boot support.
    /// </summary>
    public class RaidBootProvider : IRaidBootProvider
    {
        private readonly IRaidBootSupport _raidBootSupport;
        private readonly Func<StatusBase, IOperationStatus> _operationStatusCreator;

        public RaidBootProvider(IRaidBootSupport raidBootSupport, Func<StatusBase, IOperationStatus> operationStatusCreator)
        {
            ArgumentNullException.ThrowIfNull(raidBootSupport);
            ArgumentNullException.ThrowIfNull(operationStatusCreator);
            _raidBootSupport = raidBootSupport;
            _operationStatusCreator = operationStatusCreator;
        }

        public IOperationStatus CanRun() => _operationStatusCreator(_raidBootSupport.CanRun());

        public IOperationStatus Enable() => _operationStatusCreator(_raidBootSupport.Enable());

        public IOperationStatus Disable() => _operationStatusCreator(_raidBootSupport.Disable());

        public IOperationStatus GetStatus(out RaidBootStatus status)
        {
            // Starts at Unknown, so if GetState leaves the ref value unchanged, Unknown is
            // reported.
            var state = RaidBootSupportState.Unknown;
            var result = _raidBootSupport.GetState(ref state);
            // PendingReboot becomes RebootPending; any state not listed, Unknown included, maps to
            // Unknown.
            status = state switch
            {
                RaidBootSupportState.NotSupported => RaidBootStatus.NotSupported,
                RaidBootSupportState.Enabled => RaidBootStatus.Enabled,
                RaidBootSupportState.Disabled => RaidBootStatus.Disabled,
                RaidBootSupportState.Failed => RaidBootStatus.Failed,
                RaidBootSupportState.PendingReboot => RaidBootStatus.RebootPending,
                _ => RaidBootStatus.Unknown
            };
            // status is set whatever the call's outcome, so check the returned status before using
            // it.
            return _operationStatusCreator(result);
        }

        public IOperationStatus Revert() => _operationStatusCreator(_raidBootSupport.Rollback());
    }
}
