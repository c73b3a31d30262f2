/*
 * Provides static helpers for WinUI views: finding an ancestor in the visual tree by name or by
 * type, recursively emptying unloaded item controls and panels in a subtree, and showing a themed
 * PopupContentDialog. Each ShowPopup overload builds its dialog through the shared CreateDialog
 * chain, which sets theme, root, style, texts and content. The overload then attaches a primary
 * command, a click handler or nothing before awaiting ShowAsync. Exceptions from building or
 * showing are logged through the ILogger from InstanceProvider and not rethrown.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Domain.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Presentation.ViewModels;
using Windows.Foundation;

namespace Presentation.Views;

public static class XamlHelpers
{
    /// <summary>
    /// Recursively walks up the visual tree, starting at the parent so the element itself is never
    /// matched. It returns the first FrameworkElement whose Name equals name, or null at the root.
    /// For example, a Button inside a Grid named "Root" returns that Grid for "Root".
    /// </summary>
    public static object GetAncestor(DependencyObject dependencyObject, string name)
    {
        var parent = VisualTreeHelper.GetParent(dependencyObject);

        if (parent == null)
        {
            return null;
        }

        if (parent is FrameworkElement parentElement && parentElement.Name == name)
        {
            return parent;
        }

        return GetAncestor(parent, name);
    }

    /// <summary>
    /// Matches by IsAssignableFrom, so derived types count. Passing typeof(Panel) returns the
    /// nearest Grid or StackPanel parent, and the walk returns null at the root.
    /// </summary>
    public static object GetAncestor(DependencyObject dependencyObject, Type ancestorType)
    {
        var parent = VisualTreeHelper.GetParent(dependencyObject);

        if (parent == null)
        {
            return null;
        }

        if (ancestorType.IsAssignableFrom(parent.GetType()))
        {
            return parent;
        }

        return GetAncestor(parent, ancestorType);
    }

    /// <summary>
    /// WinUI has a memory leak where it won't clear multiple times out of functions when binding uses x:Bind.
    /// </summary>
    public static void ClearMemory(DependencyObject dependencyObject)
    {
        if (dependencyObject == null)
        {
            return;
        }

        var count = VisualTreeHelper.GetChildrenCount(dependencyObject);

        if (count == 0)
        {
            if (dependencyObject is FrameworkElement { IsLoaded: false})
            {
                return;
            }
        }

        // Unloaded ItemsControls and Panels are emptied and not descended into. Every other child,
        // loaded or not, is recursed into.
        for (var i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(dependencyObject, i);

            if (child is FrameworkElement { IsLoaded: false } frameworkElement)
            {
                if (frameworkElement is ItemsControl itemsControl)
                {
                    // ItemsSource is detached before Items is cleared, so the items collection is
                    // emptied without a bound source behind it.
                    itemsControl.ItemsSource = null;
                    itemsControl.Items.Clear();
                    itemsControl = null;
                    continue;
                }
                else if (frameworkElement is Panel panel)
                {
                    panel.Children.Clear();
                    panel = null;
                    continue;
                }
            }

            ClearMemory(child);
        }
    }

    /// <summary>
    /// Needed because using custom content dialog style from x:Bind method sometimes causes a crash. This duplicates it.
    /// </summary>
    public static async Task ShowPopup(XamlRoot xamlroot, ElementTheme theme, string title, string primaryButtonText, ICommand primaryButtonCommand, string closeButtonText, ICommand closeButtonCommand, string content)
    {
        try
        {
            var dialog = CreateDialog(xamlroot, theme, title, primaryButtonText, closeButtonText, closeButtonCommand, content);
            // The command is set after CreateDialog, which has already applied the close command
            // and texts.
            dialog.PrimaryButtonCommand = primaryButtonCommand;
            await dialog.ShowAsync();
        }
        catch (Exception ex)
        {
            // Failures are logged and swallowed, so the awaiting caller never sees an exception
            // from this overload.
            InstanceProvider<ILogger>.Instance.Error(ex, "Exception thrown while attempting to show popup");
        }
    }

    public static async Task<ContentDialogResult> ShowPopup(XamlRoot xamlroot, ElementTheme theme, string title, string primaryButtonText, string closeButtonText, string content)
    {
        try
        {
            var dialog = CreateDialog(xamlroot, theme, title, primaryButtonText, closeButtonText, content);
            return await dialog.ShowAsync();
        }
        catch (Exception ex)
        {
            InstanceProvider<ILogger>.Instance.Error(ex, "Exception thrown while attempting to show popup");
            // On failure the caller gets None, the same result as a dialog dismissed without a
            // button choice.
            return ContentDialogResult.None;
        }
    }

    public static async Task ShowPopup(XamlRoot xamlroot, ElementTheme theme, string title, string primaryButtonText, TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs> primaryButtonEventHandler, string closeButtonText, ICommand closeButtonCommand, string content)
    {
        try
        {
            var dialog = CreateDialog(xamlroot, theme, title, primaryButtonText, closeButtonText, closeButtonCommand, content);
            // The handler is subscribed on a fresh dialog each call, so it is attached only once
            // per shown popup.
            dialog.PrimaryButtonClick += primaryButtonEventHandler;
            await dialog.ShowAsync();
        }
        catch (Exception ex)
        {
            InstanceProvider<ILogger>.Instance.Error(ex, "Exception thrown while attempting to show popup");
        }
    }

    private static PopupContentDialog CreateDialog(XamlRoot xamlroot, ElementTheme theme, string title, string primaryButtonText, string closeButtonText, ICommand closeButtonCommand, string content)
    {
        // Builds the dialog with the shared settings, then adds only the close command on top.
        var dialog = CreateDialog(xamlroot, theme, title, primaryButtonText, closeButtonText, content);
        dialog.CloseButtonCommand = closeButtonCommand;
        return dialog;
    }

    private static PopupContentDialog CreateDialog(XamlRoot xamlroot, ElementTheme theme, string title, string primaryButtonText, string closeButtonText, string content)
    {
        // The style comes from the application resources key "CustomContentDialog". The as cast
        // yields null if that resource is not a Style.
        var dialog = new PopupContentDialog()
        {
            RequestedTheme = theme,
            XamlRoot = xamlroot,
            Style = Application.Current.Resources["CustomContentDialog"] as Style,
            Title = title,
            PrimaryButtonText = primaryButtonText,
            CloseButtonText = closeButtonText
        };
        ((ContentControl)dialog).Content = content;

        return dialog;
    }
}
