/*
 * Creates wizard pages by type for the RAID creation flow. Create compares T against four concrete
 * view model types and calls the matching injected delegate with the creation data and the context
 * switcher. Any other T falls through to the general creator, which also receives the requested
 * type. The result is cast to T, so a delegate that returns an object which is not a T throws
 * InvalidCastException. Because every page gets the same creation data instance, choices made on
 * one page are visible on the others.
 */
namespace Presentation.ViewModels;

using System;
using Domain.Interfaces;
using Presentation.Interfaces;

public class RaidPageableFactory : IRaidPageableFactory
{
    private readonly Func<IRaidCreationData, Type, IContextSwitcher, IPageable> _pageableCreator;
    private readonly Func<IRaidCreationData, IContextSwitcher, IRaidTypeSelectionViewModel> _raidTypeSelectionVmCreator;
    private readonly Func<IRaidCreationData, IContextSwitcher, IRaidMembersSelectionViewModel> _raidMembersSelectionViewModelCreator;
    private readonly Func<IRaidCreationData, IContextSwitcher, IRaidConfigurationViewModel> _raidConfigurationViewModelViewModelCreator;
    private readonly Func<IRaidCreationData, IContextSwitcher, IRaidMigrationViewModel> _raidMigrationViewModelCreator;

    public RaidPageableFactory(
        Func<IRaidCreationData, Type, IContextSwitcher, IPageable> pageableCreator,
        Func<IRaidCreationData, IContextSwitcher, IRaidTypeSelectionViewModel> raidTypeSelectionVmCreator,
        Func<IRaidCreationData, IContextSwitcher, IRaidMembersSelectionViewModel> raidMembersSelectionViewModelCreator,
        Func<IRaidCreationData, IContextSwitcher, IRaidConfigurationViewModel> raidConfigurationViewModelViewModelCreator,
        Func<IRaidCreationData, IContextSwitcher, IRaidMigrationViewModel> raidMigrationViewModelCreator)
    {
        _pageableCreator = pageableCreator;
        _raidTypeSelectionVmCreator = raidTypeSelectionVmCreator;
        _raidMembersSelectionViewModelCreator = raidMembersSelectionViewModelCreator;
        _raidConfigurationViewModelViewModelCreator = raidConfigurationViewModelViewModelCreator;
        _raidMigrationViewModelCreator = raidMigrationViewModelCreator;
    }

    public T Create<T>(
        IRaidOperationUseCase createRaidUseCase,
        IRaidCreationData creationData,
        IContextSwitcher contextSwitcher)
        where T : IPageable
    {
        // Only exact type matches count here: a subclass of one of these view models goes to the
        // general creator instead.
        if (typeof(T) == typeof(RaidTypeSelectionViewModel))
        {
            return (T)_raidTypeSelectionVmCreator(creationData, contextSwitcher);
        }

        if (typeof(T) == typeof(RaidMembersSelectionViewModel))
        {
            return (T)_raidMembersSelectionViewModelCreator(creationData, contextSwitcher);
        }

        if (typeof(T) == typeof(RaidConfigurationViewModel))
        {
            return (T)_raidConfigurationViewModelViewModelCreator(creationData, contextSwitcher);
        }

        if (typeof(T) == typeof(RaidMigrationViewModel))
        {
            return (T)_raidMigrationViewModelCreator(creationData, contextSwitcher);
        }

        // This is the fallback for every other IPageable type, with the requested type passed
        // along as an argument.
        return (T)_pageableCreator(creationData, typeof(T), contextSwitcher);
    }
}
