using System.Collections.Generic;
using System.Collections.Specialized;
using Avalonia;
using Avalonia.Controls;
using Avalonia.VisualTree;

namespace QuaneniaSoftware.UI.Avalonia.Controls.Primitives
{
	/// <summary>
	/// Base of an items panel that realizes a container for every item and lets the derived
	/// measure pass place each one either in this panel or in the owner's overflow panel
	/// (<see cref="IOverflowingItemsControl"/>).
	/// </summary>
	public abstract class OverflowingItemsControlPanelBase : VirtualizingPanel
	{
		/// <summary>
		/// Identifies the OverflowedItemCount property, set on the owning items control.
		/// </summary>
		public static readonly StyledProperty<int> OverflowedItemCountProperty = AvaloniaProperty.Register<OverflowingItemsControlPanelBase, int>("OverflowedItemCount");

		// Containers in item order, and which of them were generated (not the item itself).
		private readonly List<Control> realized = new();
		private readonly HashSet<Control> generated = new();

		/// <summary>
		/// Gets whether the owner can overflow and has an overflow panel.
		/// </summary>
		protected bool IsOverflowSupported => this.ItemsControl is IOverflowingItemsControl { CanOverflow: true, OverflowPanel: not null };

		private Panel? OverflowPanel => (this.ItemsControl as IOverflowingItemsControl)?.OverflowPanel;

		/// <summary>
		/// Creates the containers of all items not yet realized, as children of this panel.
		/// </summary>
		protected void RealizeAllContainers()
		{
			if (this.ItemsControl is null || this.ItemContainerGenerator is not { } generator)
				return;

			var items = this.Items;
			for (var index = this.realized.Count; index < items.Count; index++)
			{
				var item = items[index];
				Control container;
				if (generator.NeedsContainer(item, index, out var recycleKey))
				{
					container = generator.CreateContainer(item, index, recycleKey);
					this.generated.Add(container);
				}
				else
					container = (Control)item!;

				generator.PrepareItemContainer(container, item, index);
				this.AddInternalChild(container);
				this.realized.Add(container);
				generator.ItemContainerPrepared(container, item, index);
			}
		}

		/// <summary>
		/// Removes all containers (from either panel), so the next measure realizes them afresh.
		/// </summary>
		private void ClearRealizedContainers()
		{
			foreach (var container in this.realized)
			{
				if (container.GetVisualParent() != this)
				{
					(container.GetVisualParent() as Panel)?.Children.Remove(container);
					this.Children.Add(container);
				}
				this.RemoveInternalChild(container);
				if (this.generated.Remove(container))
					this.ItemContainerGenerator?.ClearItemContainer(container);
			}
			this.realized.Clear();
		}

		/// <inheritdoc/>
		protected override void OnItemsChanged(IReadOnlyList<object?> items, NotifyCollectionChangedEventArgs e)
		{
			base.OnItemsChanged(items, e);
			this.ClearRealizedContainers();
			this.InvalidateMeasure();
		}

		/// <summary>
		/// Places the child at the index among this panel's children.
		/// </summary>
		protected void MoveChildToThisPanel(int index, Control child) => MoveChild(this.Children, index, child);

		/// <summary>
		/// Places the child at the index among the overflow panel's children.
		/// </summary>
		protected void MoveChildToOverflowPanel(int index, Control child)
		{
			if (this.OverflowPanel is { } overflowPanel)
				MoveChild(overflowPanel.Children, index, child);
		}

		private static void MoveChild(global::Avalonia.Controls.Controls target, int index, Control child)
		{
			var current = target.IndexOf(child);
			if (current == index)
				return;
			if (current >= 0)
			{
				target.Move(current, index);
				return;
			}

			(child.GetVisualParent() as Panel)?.Children.Remove(child);
			target.Insert(System.Math.Min(index, target.Count), child);
		}

		/// <summary>
		/// Tells the owning items control how many items overflowed.
		/// </summary>
		protected static void SetOverflowedItemCount(ItemsControl itemsControl, int count) => itemsControl.SetValue(OverflowedItemCountProperty, count);

		/// <inheritdoc/>
		protected override IEnumerable<Control>? GetRealizedContainers() => this.realized;

		/// <inheritdoc/>
		protected override Control? ContainerFromIndex(int index) => (index >= 0 && index < this.realized.Count) ? this.realized[index] : null;

		/// <inheritdoc/>
		protected override int IndexFromContainer(Control container) => this.realized.IndexOf(container);

		/// <inheritdoc/>
		protected override Control? ScrollIntoView(int index)
		{
			var container = this.ContainerFromIndex(index);
			container?.BringIntoView();
			return container;
		}
	}
}
