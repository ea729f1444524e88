/*
 * Shows the progress of a file export: callers set the total, report each count, may announce the
 * Excel write step, then mark completion, which hides the bar and shows a button that closes the
 * window. Every update goes through Dispatcher.Invoke, so it can be called from a worker thread.
 */
using System.Windows;
using System.Windows.Controls;

namespace TeamTelemetry.Code.TabWindow;

public partial class ProgressWindow : Window
{
    public ProgressWindow()
    {
        InitializeComponent();
    }

    public void SetTotal(int total)
    {
        // Invoke blocks the calling thread until the UI thread has applied the change.
        Dispatcher.Invoke(() =>
        {
            ProgressBar.Maximum = total;
            ProgressLabel.Text = $"0 / {total} files";
        });
    }

    public void UpdateProgress(int current, int total)
    {
        Dispatcher.Invoke(() =>
        {
            ProgressBar.Value = current;
            ProgressLabel.Text = $"{current} / {total} files";
        });
    }

    public void ShowCompleted()
    {
        Dispatcher.Invoke(() =>
        {
            StatusText.Text = "Export completed.";
            ProgressBar.Visibility = Visibility.Collapsed;
            OkButton.Visibility = Visibility.Visible;
        });
    }

    public void ShowWritingExcel()
    {
        Dispatcher.Invoke(() =>
        {
            StatusText.Text = "Writing Excel file... This may take a while.";
        });
    }

    private void OkButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
