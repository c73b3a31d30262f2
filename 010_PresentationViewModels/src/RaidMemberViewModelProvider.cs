/*
 * Turns the storage devices reported by the drive-info use case into selectable RAID member view
 * models, with NVMe drives first. The devices come back through an out parameter and are ordered
 * by IsNVMe descending. Each is passed to the injected creator delegate, and a new list is
 * returned on every call.
 */
namespace Presentation.ViewModels;

using System;
using System.Collections.Generic;
using System.Linq;
using Domain.Interfaces;
using Presentation.Interfaces;

public class RaidMemberViewModelProvider : IRaidMemberViewModelProvider
{
    private readonly Func<IStorageDeviceEntity, ISelectableRaidMemberViewModel> _raidMemberVmCreator;
    private readonly IShowDriveInfoUseCase _showDriveInfoUseCase;

    public RaidMemberViewModelProvider(
        Func<IStorageDeviceEntity, ISelectableRaidMemberViewModel> raidMemberVmCreator,
        IShowDriveInfoUseCase showDriveInfoUseCase)
    {
        _raidMemberVmCreator = raidMemberVmCreator;
        _showDriveInfoUseCase = showDriveInfoUseCase;
    }

    public List<ISelectableRaidMemberViewModel> GetRaidMemberViewModels()
    {
        List<ISelectableRaidMemberViewModel> raidMembers = new List<ISelectableRaidMemberViewModel>();

        _showDriveInfoUseCase.PopulateStorageDevices(out var storageDevices);
        // OrderByDescending is stable, so drives keep their reported order within the NVMe group
        // and within the non-NVMe group.
        var orderedStorageDevices = storageDevices.OrderByDescending(x => x.IsNVMe);

        foreach (var storageDevice in orderedStorageDevices)
        {
            raidMembers.Add(_raidMemberVmCreator.Invoke(storageDevice));
        }

        return raidMembers;
    }
}
