/*
 * Presents the RAID boot-mode state and lets the user enable or disable it and restart.
 * VisualStatus is computed once, on its first read, by querying IPerformRaidBootUseCase. When that
 * query reports Failed, the changes are reverted and the status is queried again, and the
 * resulting domain status is mapped to a visual status. Enable and disable act only after
 * RebootConsent is set, report failure through OperationResult, and restart the system on success.
 */
using System.Windows.Input;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;

public class RaidBootingViewModel : NotifyPropertyChanged, IRaidBootingViewModel
{
    private IPerformRaidBootUseCase _performRaidBootUseCase;
    private IRestartSystemUseCase _restartSystemUseCase;
    private OperationResult _operationResult;
    private bool _rebootConsent = false;

    /// <summary>
    /// Deferred so that the status query, and any revert it triggers, runs on the first read of
    /// VisualStatus or IsEnabled rather than in the constructor; the result is then cached for the
    /// object's lifetime.
    /// </summary>
    private Lazy<RaidBootVisualStatus> _lazyBootVisualStatus;

    public RaidBootingViewModel(
        IPerformRaidBootUseCase raidBootUseCase,
        IRestartSystemUseCase restartSystemUseCase)
    {
        ArgumentNullException.ThrowIfNull(raidBootUseCase, nameof(raidBootUseCase));
        ArgumentNullException.ThrowIfNull(restartSystemUseCase, nameof(restartSystemUseCase));

        _performRaidBootUseCase = raidBootUseCase;
        _restartSystemUseCase = restartSystemUseCase;
        _lazyBootVisualStatus = new Lazy<RaidBootVisualStatus>(() => GetVisualStatus());
    }

    public bool IsEnabled => VisualStatus == RaidBootVisualStatus.Enabled;

    public RaidBootVisualStatus VisualStatus => _lazyBootVisualStatus.Value;

    public bool RebootConsent
    {
        get => _rebootConsent;
        set
        {
            _rebootConsent = value;
            OnPropertyChanged(nameof(RebootConsent));
        }
    }

    /// <summary>
    /// Each read of the property returns a new RelayCommand that wraps the same handler.
    /// </summary>
    public ICommand RaidBootEnableCommand
    {
        get => new RelayCommand(async () => await EnableAsync());
    }

    public ICommand RaidBootDisableCommand
    {
        get => new RelayCommand(async () => await DisableAsync());
    }

    /// <summary>
    /// Restarts straight away, with no RebootConsent check.
    /// </summary>
    public ICommand RebootCommand
    {
        get => new RelayCommand(() => _restartSystemUseCase.RestartSystem());
    }

    /// <summary>
    /// Example: if GetStatus succeeds with RebootPending, the view shows PendingEnable; if
    /// GetStatus fails, ProcessFailStatus yields Unknown and the default branch shows
    /// OperationFailed.
    /// </summary>
    private RaidBootVisualStatus GetVisualStatus()
    {
        RaidBootStatus status = ProcessFailStatus();

        switch (status)
        {
            case RaidBootStatus.NotSupported: 
                return RaidBootVisualStatus.UnableToProceed;
            case RaidBootStatus.Disabled:
                return RaidBootVisualStatus.Disabled;
            case RaidBootStatus.Enabled:
                return RaidBootVisualStatus.Enabled;
            case RaidBootStatus.RebootPending:
                return RaidBootVisualStatus.PendingEnable;
            case RaidBootStatus.Failed:
                return RaidBootVisualStatus.RevertPending;
            case RaidBootStatus.Shifting:
                return RaidBootVisualStatus.PendingDisable;
            // Any status not listed above, such as Unknown, is shown as OperationFailed.
            default:
                return RaidBootVisualStatus.OperationFailed;
        }
    }

    public OperationResult OperationResult 
    { 
        get => _operationResult;
        private set
        {
            _operationResult = value;
            OnPropertyChanged(nameof(OperationResult));
        }
    }

    /// <summary>
    /// Returns Unknown whenever a status read or the revert fails. When the first read says Failed
    /// and the revert succeeds, the second read's status is returned unchanged, so a result that is
    /// still Failed maps to RevertPending and a Disabled result maps to Disabled.
    /// </summary>
    private RaidBootStatus ProcessFailStatus()
    {
        RaidBootStatus status = default;
        var success = _performRaidBootUseCase.GetStatus(out status);
        if (!success)
        {
            return RaidBootStatus.Unknown;
        }
        else
        {
            if(status == RaidBootStatus.Failed)
            {
                var revertStatus = _performRaidBootUseCase.RevertChanges();

                // Revert Boot Changes can only fail due to disk constraints,
                // Thus if revert fails, where are not able to check the current status anyway.
                if (revertStatus is null || revertStatus.IsSuccess is false)
                {
                    return RaidBootStatus.Unknown;
                }

                success = _performRaidBootUseCase.GetStatus(out status);
                if (!success)
                {
                    return RaidBootStatus.Unknown;
                }
            }
        }

        return status;
    }

    private async Task EnableAsync()
    {
        // Reset before the consent check, so a click without consent still clears an earlier
        // failure message.
        OperationResult = OperationResult.Unknown;
        if(!RebootConsent)
        {
            return;
        }

        bool success = _performRaidBootUseCase.Enable();
        OnPropertyChanged(nameof(VisualStatus));
        if (success)
        {
            // The restart is attempted only once Enable reports success; on failure the user stays
            // on the page and sees EnableFailed.
            await _restartSystemUseCase.RestartSystem();
        }
        else
        {
            OperationResult = OperationResult.EnableFailed;
        }
    }

    private async Task DisableAsync()
    {
        // Follows the same sequence as EnableAsync, using Disable and DisableFailed.
        OperationResult = OperationResult.Unknown;
        if (!RebootConsent)
        {
            return;
        }

        bool success = _performRaidBootUseCase.Disable();
        OnPropertyChanged(nameof(VisualStatus));
        if (success)
        {
            await _restartSystemUseCase.RestartSystem();
        }
        else
        {
            OperationResult = OperationResult.DisableFailed;
        }
    }
}
