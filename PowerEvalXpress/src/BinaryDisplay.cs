/*
 * Shows a 16-bit value as a row of sixteen check boxes, one per bit, and lets the user edit the
 * value by toggling them. BinaryDisplay builds the switches in its constructor, and each change of
 * Value sets every switch's check state. A toggled switch reports back through
 * BitValueChangeHandler, which rebuilds Value from it. A shared flag keeps these two paths from
 * re-entering each other. ReservedBits disables chosen switches, and RW hides the switches above a
 * limit looked up in RW_Map.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia.Media;
using System;
using System.Collections.Generic;

namespace Power_EvalXpress
{
    public class BinaryDisplay : Grid
    {
        public static readonly StyledProperty<ushort> ValueProperty = AvaloniaProperty.Register<BinaryDisplay, ushort>(nameof(Value), 0, defaultBindingMode: Avalonia.Data.BindingMode.OneWay);
        public static readonly StyledProperty<ushort> AlertProperty = AvaloniaProperty.Register<BinaryDisplay, ushort>(nameof(Value), 0, defaultBindingMode: Avalonia.Data.BindingMode.OneWay);
        /// <summary>
        /// Holds bit numbers from 0 to 15, and ReservedBitsHandler reads only those; other numbers
        /// are ignored.
        /// </summary>
        public static readonly StyledProperty<List<ushort>> ReservedBitsProperty = AvaloniaProperty.Register<BinaryDisplay, List<ushort>>(nameof(ReservedBits), defaultValue: null, defaultBindingMode: Avalonia.Data.BindingMode.OneWay);
        /// <summary>
        /// Used as a key into RW_Map each time it changes.
        /// </summary>
        public static readonly StyledProperty<string> RWProperty = AvaloniaProperty.Register<BinaryDisplay, string>(nameof(RW), defaultValue: "i", defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

        public ushort Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public ushort Alert
        {
            get => GetValue(AlertProperty);
            set => SetValue(AlertProperty, value);
        }

        public List<ushort> ReservedBits
        {
            get => GetValue(ReservedBitsProperty);
            set => SetValue(ReservedBitsProperty, value);
        }

        public string RW
        {
            get => GetValue(RWProperty);
            set => SetValue(RWProperty, value);
        }

        private const byte DISPLAY_WIDTH = 16;

        /// <summary>
        /// Set while either handler is writing, so the change it causes on the other side is
        /// ignored instead of echoing back.
        /// </summary>
        private Boolean isDataChangeTrigerred = false;
        /// <summary>
        /// Each value is the highest bit number left visible by RemoveBitsVis. For example, 0x5
        /// hides bits 6 to 15, and 0xF hides none.
        /// </summary>
        private Dictionary<string, int> RW_Map = new Dictionary<string, int>() { { "0x01", 0xF }, { "0x02", 0xF }, { "0x03", 0xF }, { "0x04", 0xF }, { "0x05", 0xF }, { "0x06", 0xF }, { "0x07", 0xF }, { "0x08", 0xF }, { "0x09", 0xF }, { "0x0A", 0xF }, { "0x0B", 0xF }, { "0x0C", 0xF }, { "0x0D", 0xF }, { "0x0E", 0xC }, { "0x0F", 0x5 }, { "0x10", 0xF }, { "0x11", 0xF }, { "0x14", 0x5 }, { "0x15", 0x5 }, { "0x16", 0x7 }, { "0x19", 0xF }, { "0x1A", 0x4 }, { "0x1B", 0x4 }, { "0x1C", 0xF }, { "0x1D", 0xF }, { "0x1E", 0xF }, { "0x1F", 0xF }, { "0x20", 0xF }, { "0x21", 0xF }, { "0x22", 0xF }, { "0x23", 0xF }, { "0x24", 0xF }, { "0x25", 0x9 }, { "0x26", 0xE }, { "0x27", 0x9 }, { "0x28", 0xE }, { "0x29", 0x2 },
        };
        public BinaryDisplay()
        {
            // Sixteen equal-width columns, one per switch.
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            ColumnDefinitions.Add(new Avalonia.Controls.ColumnDefinition(Avalonia.Controls.GridLength.Star));
            int offset = 0;
            for (int i = 0; i < DISPLAY_WIDTH; i++)
            {
                BitSwitch b = new BitSwitch();
                b.SetValue(Avalonia.Controls.Grid.ColumnProperty, i);
                // Column i gets bit 15 - i, so bit 15 sits leftmost in column 0 and bit 0
                // rightmost in column 15. The offset is 0, so it adds nothing.
                b.SetValue(BitSwitch.IndexProperty, DISPLAY_WIDTH - i + offset - 1);
                // Children are added in column order, so Children[15 - bit] is the switch for that
                // bit; every handler below indexes them this way.
                Children.Add(b);
            }
        }

        protected override void OnPropertyChanged(AvaloniaPropertyChangedEventArgs change)
        {
            base.OnPropertyChanged(change);
            if (change.Property == ValueProperty)
            {
                BinaryDataChangeHandler();
            }
            if (change.Property == ReservedBitsProperty)
            {
                ReservedBitsHandler();
            }
            if (change.Property == RWProperty)
            {
                string Set_RW = GetValue(RWProperty);
                RemoveBitsVis(Set_RW);
            }
        }

        public void RemoveBitsVis(string add)
        {
            // A key that is not in RW_Map makes this indexer throw KeyNotFoundException.
            int startFromIndx = RW_Map[add];
            // Hides every bit above the limit. With a limit of 0xC, j runs from 13 to 15, which
            // hides Children[2] down to Children[0], the three leftmost switches.
            for (int j = startFromIndx + 1; j < DISPLAY_WIDTH; j++)
            {
                Children[DISPLAY_WIDTH - j - 1].IsVisible = false;
            }
        }

        public void ReservedBitsHandler()
        {
            List<ushort> Reserv_Val = GetValue(ReservedBitsProperty);
            // When the list is null, the switches keep their current enabled states.
            if (Reserv_Val != null)
            {
                for (ushort i = 0; i < DISPLAY_WIDTH; i++)
                {
                    if (ReservedBits.Contains(i) && i < DISPLAY_WIDTH)
                    {
                        Children[DISPLAY_WIDTH - i - 1].IsEnabled = false;
                    }
                    else
                    {
                        Children[DISPLAY_WIDTH - i - 1].IsEnabled = true;
                    }
                }
            }
        }


        public void BitValueChangeHandler(bool isChecked, int index)
        {
            // Skipped while BinaryDataChangeHandler is updating switches, because those check
            // changes only mirror Value.
            if (!isDataChangeTrigerred)
            {
                isDataChangeTrigerred = true;
                var curVal = GetValue(ValueProperty);
                // Sets or clears the one bit. For example, Value 0x0005 with bit 1 checked becomes
                // 0x0007, and unchecking bit 0 turns 0x0005 into 0x0004.
                if (isChecked) 
                    curVal |= (ushort)(0x01 << index);
                else
                    curVal &= (ushort)~(0x01 << index);
                // This raises OnPropertyChanged, but BinaryDataChangeHandler returns at once
                // because the flag is still set.
                SetValue(ValueProperty, curVal);
                // The flag is cleared before the refresh so that a value pulled from the source
                // can run through BinaryDataChangeHandler and repaint the switches.
                isDataChangeTrigerred = false;
                // The bound source may hold another value than curVal (the chip's): show that one.
                Avalonia.Data.BindingOperations.GetBindingExpressionBase(this, ValueProperty)?.UpdateTarget();
            }
        }

        public void BinaryDataChangeHandler()
        {
            if (!isDataChangeTrigerred)
            {
                isDataChangeTrigerred = true;
                var curVal = GetValue(ValueProperty);
                // For example, 0x8001 checks only the leftmost switch (bit 15) and the rightmost
                // (bit 0). Each IsChecked change calls back into BitValueChangeHandler, which does
                // nothing while the flag is set.
                for (int i = 0; i < DISPLAY_WIDTH; i++)
                    (Children[DISPLAY_WIDTH - i - 1] as BitSwitch).IsChecked = (curVal & 1 << i) > 0;
                isDataChangeTrigerred = false;
            }
        }
    }

    /// <summary>
    /// A check box for one bit that reports its own toggles to the BinaryDisplay that contains it.
    /// </summary>
    public class BitSwitch : CheckBox
    {
        /// <summary>
        /// The bit number from 0 to 15, which BinaryDisplay assigns from the switch's column.
        /// </summary>
        public static readonly StyledProperty<int> IndexProperty =
            AvaloniaProperty.Register<BitSwitch, int>(
                nameof(Index), 0, defaultBindingMode: Avalonia.Data.BindingMode.OneWay);

        public int Index
        {
            get => GetValue(IndexProperty);
            set => SetValue(IndexProperty, value);
        }

        /// <summary>
        /// Drawn with CheckBox's theme (a derived control has no theme of its own).
        /// </summary>
        protected override Type StyleKeyOverride => typeof(CheckBox);


        protected override void OnIsCheckedChanged(RoutedEventArgs e)
        {
            base.OnIsCheckedChanged(e);
            // Only a switch placed directly in a BinaryDisplay reports its toggles. Anywhere else,
            // a toggle changes just the box itself.
            BinaryDisplay parent = Parent as BinaryDisplay;
            if (parent != null)
            {
                parent.BitValueChangeHandler((bool)IsChecked, GetValue(IndexProperty));
            }
        }
    }
}
