using Domain.Interfaces;
using Presentation.Interfaces;
using Presentation.Localization;

namespace Presentation.ViewModels
{
    public class AboutInformationViewModel : RefreshableBase, IAboutInformationViewModel
    {
        /// <summary>
        /// Private member of <see cref="IApplicationInfoEntity"/>.
        /// </summary>
        private IApplicationInfoEntity _aboutEntity;
        private IShowAboutInfoUseCase _aboutInfoUseCase;
        private IResourceFetcher _resourceFetcher;

        /// <summary>
        /// Followings are added to View Model for Data Binding
        /// </summary>
        public string ProductName { get; private set; } = string.Empty;
        public string Copyright { get; private set; } = string.Empty;
        public string BuildNumber { get; private set; } = string.Empty;
        public Uri FeedbackUri { get; private set; } = new("mailto:support@vendor.example?subject=Feedback for Lanbero™ Synergy Toolkit");
        public List<IThirdPartyInfoEntity> ThirdPartyComponents { get; private set; } = new();

        public AboutInformationViewModel(
            IShowAboutInfoUseCase aboutInfoUseCase,
            IEventNotifier rescanNotfier,
            IResourceFetcher resourceFetcher)
            : base(rescanNotfier)
        {
            ArgumentNullException.ThrowIfNull(aboutInfoUseCase);
            ArgumentNullException.ThrowIfNull(resourceFetcher);
            _aboutInfoUseCase = aboutInfoUseCase;
            _resourceFetcher = resourceFetcher;

            // Runs before the copy below because GetData is the only place that assigns
            // _aboutEntity.
            GetData();
            if (_aboutEntity is not null)
            {
                ProductName = _aboutEntity.ProductName;
                Copyright = _aboutEntity.Copyright;
                BuildNumber = _aboutEntity.BuildNumber;
                ThirdPartyComponents = _aboutEntity.ThirdPartyComponents;
                // The feedback link is the fetched resource text, then a space, then the build
                // number, so it changes whenever BuildNumber does.
                FeedbackUri = new Uri(_resourceFetcher.Fetch(ResourceKeys.URL_FEEDBACK) + " " + BuildNumber);
            }
        }

        protected override async Task UpdateAsync()
        {
            // Only the fetch runs on the thread pool; the property copies below run after the
            // await.
            await Task.Run(() => GetData());

            if (_aboutEntity is not null)
            {
                ProductName = _aboutEntity.ProductName;
                Copyright = _aboutEntity.Copyright;
                BuildNumber = _aboutEntity.BuildNumber;
                ThirdPartyComponents = _aboutEntity.ThirdPartyComponents;
                FeedbackUri = new Uri(_resourceFetcher.Fetch(ResourceKeys.URL_FEEDBACK) + " " + BuildNumber);
            }
        }

        /// <summary>
        /// Overwrites _aboutEntity with whatever the use case returns, including null, which the
        /// callers check before copying.
        /// </summary>
        protected override void GetData()
        {
            _aboutInfoUseCase.PopulateAboutInformation(out _aboutEntity);
        }
    }
}
