/*
 * Handles the events of a register view. Focusing a text box shows details looked up by that box's
 * text. The export button asks for an .xlsx save path and passes it to the view model's Excel
 * export. The view model field has to be set before an export runs, since the click handler calls
 * it directly.
 */
using System;
using System.IO;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using MsBox.Avalonia;
using CommunityToolkit.Mvvm.ComponentModel;
using Power_EvalXpress;
using Avalonia.Platform;
using Avalonia.Input;
using System.Diagnostics;
using Power_EvalXpress.OBDEREN4162;
using Avalonia.Media;
using Avalonia.Platform.Storage;
using Avalonia.Media.TextFormatting;
using Avalonia.Controls.Mixins;

namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4162 : UserControl
{
    /// <summary>
    /// The export handler calls this directly, so it has to be assigned before the export button is
    /// clicked.
    /// </summary>
    private EngineeringOBDEREN4162ViewModel engineeringOBDEREN4162ViewModel;

    private void TextBox_PointerPressed(object sender, PointerPressedEventArgs e)
    {
        Debug.WriteLine(e);
    }

    private void TextBox_GotFocus(object sender, FocusChangedEventArgs e)
    {
        if (sender is TextBox textbox)
        {
            // The box's text is used unchanged as the lookup key. When it is not found, the
            // details box keeps whatever it showed before.
            string key = textbox.Text;

            // Check if the dictionary contains the key
            if (reg_details_dictionary.ContainsKey(key))
            {
                // Get the value corresponding to the key
                string value = reg_details_dictionary[key];

                // Print the key-value pair
                Console.WriteLine($"The value corresponding to key {key} is: {value}");
                reg_details_textbox.Text = value;

            }
            else
            {
                // If the key is not found, print a message
                Console.WriteLine($"Key {key} not found in the dictionary");
            }
        }

    }

    private async void ExportButton_Click(object sender, RoutedEventArgs e)
    {
        var topLevel = TopLevel.GetTopLevel(this);

        var fileTypeFilter = new FilePickerFileType("xlsx files")
        {
            Patterns = new[] { "*.xlsx" }
        };

        // Open save file dialog
        var file = await topLevel.StorageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = "Save As",
            FileTypeChoices = new[] { fileTypeFilter },
            ShowOverwritePrompt = true,
            SuggestedFileName = "OBDEREN4162_Register_Configuration"
        });

        // A null result means the dialog was cancelled, so nothing is exported.
        if (file != null)
        {
            // Get the selected path
            string filePath = file.Path.LocalPath;

            // Check if the path is not empty
            if (!string.IsNullOrEmpty(filePath))
            {
                engineeringOBDEREN4162ViewModel.ExportRegistersToExcel(filePath);
            }
        }
    }

    private void ItemsControl_PointerEntered(object sender, PointerEventArgs e)
    {

    }
}
