/*
 * Base for view models that run a single feature through an IFeatureRunnerUseCase. RunFeatureAsync
 * subscribes to the use case's completion and percent events, marks the feature in progress with
 * zero percent, and awaits the run. CancelFeatureAsync awaits cancellation and then sets
 * ManuallyCanceled. Both methods unsubscribe once their awaited call returns.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public abstract class SingleFeatureRunnerViewModelBase : FeatureRunnerViewModelBase
{
    protected bool _isLanberoDriver;
    protected IFeatureRunnerUseCase _featureRunnerUseCase;

    public SingleFeatureRunnerViewModelBase(uint deviceNumber, IFeatureRunnerUseCase featureRunnerUseCase, IDeviceMapper deviceMapper)
        : base(deviceNumber)
    {
        ArgumentNullException.ThrowIfNull(featureRunnerUseCase);
        ArgumentNullException.ThrowIfNull(deviceMapper);

        _featureRunnerUseCase = featureRunnerUseCase;
        // A use case that cannot be enabled starts in ProgramError instead of NotStarted.
        Status = _featureRunnerUseCase.CanEnable ? FeatureStatus.NotStarted : FeatureStatus.ProgramError;
        IsLanberoDriver = deviceMapper.GetStorageDeviceDto(deviceNumber).IsLanberoDriver;
    }

    public override async void CancelFeatureAsync()
    {
        // Because the method is async void, exceptions from Cancel do not reach the caller. The
        // status changes only after cancellation has finished.
        await _featureRunnerUseCase.Cancel(UpdateIntervalInMiliseconds);
        Status = FeatureStatus.ManuallyCanceled;
        RaiseFeatureStatusChangedEvent();
        UnsubscribeEvents(_featureRunnerUseCase);
    }

    public override async void RunFeatureAsync()
    {
        // Subscribing before the run starts ensures that completion and percent events raised
        // during the run reach this view model.
        SubscribeEvents();
        IsRunning = true;
        Status = FeatureStatus.InProgress;
        RaiseFeatureStatusChangedEvent();
        CompletionPercent = 0;
        await _featureRunnerUseCase.RunAsync(UpdateIntervalInMiliseconds);
        UnsubscribeEvents(_featureRunnerUseCase);
    }

    public bool IsLanberoDriver
    {
        get => _isLanberoDriver;
        set
        {
            if(value != _isLanberoDriver)
            {
                _isLanberoDriver = value;
            }
        }
    }

    /// <inheritdoc />
    protected override void OnRunCompleted(object sender, IFeatureResult result)
    {
        base.OnRunCompleted(sender, result);
    }

    private void SubscribeEvents()
    {
        _featureRunnerUseCase.RunCompleted += OnRunCompleted;
        _featureRunnerUseCase.PercentUpdated += UpdatePercent;
    }
}
