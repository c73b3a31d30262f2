/*
 * Sets up the app window with the package display name as its title, an icon, a custom title bar
 * and, when possible, a Mica backdrop, then opens it at 1024 by 768, centered, and hosts a
 * MainPage in row 1 of WindowGrid. A size-change handler keeps the page's scroll viewer sized to
 * the window.
 */
using System;
using Domain.Interfaces;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Presentation.Interfaces;
using Presentation.Views.Utils;
using WinRT.Interop;
using Package = Windows.ApplicationModel.Package;

namespace Presentation.Views
{
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Static and assigned in each constructor, so it holds the handle of the most recently
        /// created window.
        /// </summary>
        public static nint CurrentHandle;
        private readonly int _reservedSpace = 120;
        private MainPage _mainPage;

        public MainWindow(IMainViewModel mainViewModel, IBackdropMaterialController? backdropMaterialController)
        {
            MainViewModel = mainViewModel;
            InitializeComponent();
            Title = Package.Current.DisplayName;
            AppWindow.SetIcon("Assets/Icons/MainLogo.ico");
            CurrentHandle = WindowNative.GetWindowHandle(this);
            ExtendsContentIntoTitleBar = true;
            SetTitleBar(AppTitleBar);

            // With no controller, IsMicaEnabled stays false.
            if (backdropMaterialController != null)
                IsMicaEnabled = backdropMaterialController.TrySetMicaMaterial(this);

            var defaultHeight = 768;
            var defaultWidth = 1024;

            Resize(defaultWidth, defaultHeight);
            MoveToCenter();

            _mainPage = new MainPage(MainViewModel, this);
            Grid.SetRow(_mainPage, 1);
            Grid.SetColumn(_mainPage, 0);
            WindowGrid.Children.Add(_mainPage);
        }

        public bool IsMicaEnabled { get; }
        public IMainViewModel MainViewModel { get; }

        private void ChangeVerticalScrollHeight(object sender, SizeChangedEventArgs args)
        {
            // For a 768-pixel-high window, the scroll viewer gets 768 - 120 = 648.
            _mainPage.SetScrollViewerHeight(args.NewSize.Height - _reservedSpace);
        }
    }
}
