/*
 * Exercises the controls library headlessly. It covers how AvatarGroup splits items between its
 * inline panel and its overflow panel and keeps its counter. It checks that the licence check
 * refuses Badge and MessageBox, and how MessageBoxButtons flags map to MessageBoxResult values.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Markup.Xaml.Styling;
using Avalonia.VisualTree;
using QuaneniaSoftware.UI.Avalonia.Controls;
using QuaneniaSoftware.UI.Avalonia.Controls.Primitives;
using Xunit;

namespace PowerEvalXpress.Tests;

public class ControlsLibraryTests
{
    [AvaloniaFact]
    public void AvatarGroupMovesItemsPastMaxInlineCountToTheOverflowPanelAndCountsThem()
    {
        var group = new AvatarGroup
        {
            MaxInlineCount = 3,
            ItemsSource = new[] { "Ada Lovelace", "Alan Turing", "Grace Hopper", "Edsger Dijkstra", "Barbara Liskov", "Donald Knuth" },
        };
        var window = new Window { Width = 600, Height = 200 };
        // Merges the library's Generic.axaml theme so AvatarGroup gets its template. Without it
        // there is no overflow panel or PART_OverflowText to find.
        window.Resources.MergedDictionaries.Add(new ResourceInclude(new Uri("avares://PowerEvalXpress.Tests"))
        {
            Source = new Uri("avares://QuaneniaSoftware.UI.Avalonia.Controls/src/Themes/Generic.axaml"),
        });
        window.Content = group;
        window.Show();
        // The layout pass is what places the items, so the panels are filled only after it runs.
        window.UpdateLayout();

        var overflowPanel = ((IOverflowingItemsControl)group).OverflowPanel;
        var overflowText = group.GetVisualDescendants().OfType<AvatarTextPresenter>().Single(p => p.Name == "PART_OverflowText");
        // Each avatar shows the first letter of each word of its name, so Ada Lovelace gives AL.
        // The first three names fill the cap of 3.
        Assert.Equal(new[] { "AL", "AT", "GH" }, group.ItemsPanelRoot.Children.Cast<Avatar>().Select(a => a.Text));
        Assert.Equal(new[] { "ED", "BL", "DK" }, overflowPanel.Children.Cast<Avatar>().Select(a => a.Text));
        Assert.Equal(3, group.OverflowedItemCount);
        Assert.True(group.IsOverflowed);
        Assert.Equal("+3", overflowText.Text);

        // Raising the cap brings items back inline, in order.
        group.MaxInlineCount = 5;
        window.UpdateLayout();
        Assert.Equal(new[] { "AL", "AT", "GH", "ED", "BL" }, group.ItemsPanelRoot.Children.Cast<Avatar>().Select(a => a.Text));
        // Six items with a cap of 5 leave one over, so the counter reads +1.
        Assert.Equal("+1", overflowText.Text);

        // Without an overflow kind the cap still holds, but the group no longer reads as overflowed.
        group.OverflowKind = AvatarGroupOverflowKind.None;
        window.UpdateLayout();
        Assert.Equal(5, group.ItemsPanelRoot.Children.Count);
        Assert.False(group.IsOverflowed);
    }

    [AvaloniaFact]
    public void BadgeAndMessageBoxAreRefusedByTheLicenceCheck()
    {
        var badge = Assert.Throws<LicenseException>(() => new Badge());
        Assert.Equal(typeof(Badge), badge.LicensedType);

        // Show is asynchronous, so the thrown exception is awaited by blocking. The check fails on
        // the UserPromptControl that Show builds.
        var prompt = Assert.ThrowsAsync<LicenseException>(() => MessageBox.Show("Text", "Caption", MessageBoxButtons.OK | MessageBoxButtons.Cancel)).GetAwaiter().GetResult();
        Assert.Equal(typeof(UserPromptControl), prompt.LicensedType);
    }

    [Fact]
    public void ButtonFlagsExpandToResultsInAFixedOrder()
    {
        var buttons = MessageBoxButtons.Help | MessageBoxButtons.Cancel | MessageBoxButtons.No | MessageBoxButtons.Yes;
        // Results come out in the fixed order Yes, No, Cancel, Help, whatever order the flags were
        // combined in. No flags gives an empty list.
        Assert.Equal(new[] { MessageBoxResult.Yes, MessageBoxResult.No, MessageBoxResult.Cancel, MessageBoxResult.Help }, buttons.ToResults());
        Assert.Empty(((MessageBoxButtons)0).ToResults());

        Assert.Equal(MessageBoxResult.Close, MessageBoxButtons.Close.ToResult());
        // ToResult maps a single flag. A combination of two flags has no single result and gives
        // None.
        Assert.Equal(MessageBoxResult.None, (MessageBoxButtons.OK | MessageBoxButtons.Cancel).ToResult());
    }
}
