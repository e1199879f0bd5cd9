/*
 * Code-behind for a register view: focusing a text box looks its text up in reg_details_dictionary
 * and shows the matching details in reg_details_textbox, and the export button asks the user for
 * an .xlsx path and passes it to the view model's ExportRegistersToExcel.
 */
using System;
using Avalonia.Controls;
using Avalonia.Input;
using System.Diagnostics;
using System.Collections.Generic;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Interactivity;
using Avalonia.Platform.Storage;
using Power_EvalXpress.OBDEREN4015;


namespace Power_EvalXpress;

public partial class EngineeringOBDEREN4015 : UserControl
{
    /// <summary>
    /// View model that writes the register configuration to the chosen Excel file.
    /// </summary>
    private EngineeringOBDEREN4015ViewModel engineeringOBDEREN4015ViewModel;


    /// <summary>
    /// Only writes the event arguments to the debug output.
    /// </summary>
    private void TextBox_PointerPressed(object sender, PointerPressedEventArgs e)
    {
        Debug.WriteLine(e);
    }

    private void TextBox_GotFocus(object sender, FocusChangedEventArgs e)
    {
        var textBox = sender as TextBox;
        if (textBox != null)
        {
            String key = textBox.Text;
            // The box's current text is the lookup key; on a miss reg_details_textbox keeps
            // whatever it showed before.
            if (reg_details_dictionary.ContainsKey(key))
            {
                string value = reg_details_dictionary[key];
                Console.WriteLine($"The value corresponding to key {key} is: {value}");
                reg_details_textbox.Text = value;
            }
            else
            {
                Console.WriteLine($"Key {key} not found in the dictionary");
            }
        }
    }

    private async void ExportButton_Click(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        // The hosting top-level window supplies the StorageProvider that shows the platform save
        // dialog.
        var topLevel = TopLevel.GetTopLevel(this);
        var storageProvider = topLevel.StorageProvider;


        var fileTypeFilter = new FilePickerFileType("xlsx files")
        {
            Patterns = new[] { "*.xlsx" }
        };


        var result = await storageProvider.SaveFilePickerAsync(new FilePickerSaveOptions
        {
            Title = "Save As",
            FileTypeChoices = new[] { fileTypeFilter },
            ShowOverwritePrompt = true,
            SuggestedFileName = "OBDEREN4015_Register_Configuration"  // Default file name if needed
        });

        // The picker returns null when the user cancels, so nothing is exported then.
        if (result != null)
        {
            // LocalPath turns the picked file's URI into a file-system path for the exporter.
            string filePath = result.Path.LocalPath;
            if (!string.IsNullOrEmpty(filePath))
            {
              engineeringOBDEREN4015ViewModel.ExportRegistersToExcel(filePath);
            }
        }
    }

    private void ItemsControl_PointerEntered(object sender, PointerEventArgs e)
    {
    }
}
