using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Avalonia.Controls;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Power_EvalXpress;

/// <summary>
/// Common base of the three product roots: the side-menu Features, the current Feature and the
/// page shown for it. A page is built the first time its feature is shown and kept until
/// ForgetPage drops it.
/// </summary>
public partial class RootViewModel : BaseViewModel
{
    [ObservableProperty]
    private FeatureList _feature;

    [ObservableProperty]
    private Control _page;

    public ObservableCollection<FeatureItem> Features { get; } = new ObservableCollection<FeatureItem>();

    private readonly Dictionary<FeatureList, Func<Control>> pageBuilders = new Dictionary<FeatureList, Func<Control>>();
    private readonly Dictionary<FeatureList, Control> builtPages = new Dictionary<FeatureList, Control>();

    /// <summary>
    /// Lists a side-menu entry; page may be null for a feature that has no page.
    /// </summary>
    protected void AddFeature(string name, FeatureList feature, Func<Control> page)
    {
        Features.Add(new FeatureItem(this, name, feature));
        AddPage(feature, page);
    }

    /// <summary>
    /// Registers the page of a feature that other pages open.
    /// </summary>
    protected void AddPage(FeatureList feature, Func<Control> page)
    {
        if (page != null)
        {
            pageBuilders[feature] = page;
        }
    }

    protected void ForgetPage(FeatureList feature)
    {
        builtPages.Remove(feature);
    }

    partial void OnFeatureChanged(FeatureList value)
    {
        foreach (FeatureItem item in Features)
        {
            item.Selected = item.Feature == value;
        }
        FeatureShown(value);
        if (!builtPages.TryGetValue(value, out Control page) && pageBuilders.TryGetValue(value, out Func<Control> build))
        {
            page = build();
            builtPages[value] = page;
        }
        Page = page;
    }

    /// <summary>
    /// Runs when Feature changes, before its page is shown.
    /// </summary>
    protected virtual void FeatureShown(FeatureList feature)
    {
    }
}

/// <summary>
/// One side-menu entry; selecting it makes its feature the root's current Feature.
/// </summary>
public partial class FeatureItem : BaseViewModel
{
    private readonly RootViewModel root;

    public FeatureItem(RootViewModel root, string name, FeatureList feature)
    {
        this.root = root;
        Name = name;
        Feature = feature;
    }

    public string Name { get; }

    public FeatureList Feature { get; }

    [ObservableProperty]
    private bool _selected;

    partial void OnSelectedChanged(bool value)
    {
        if (value)
        {
            root.Feature = Feature;
        }
    }
}
