/*
 * Window showing the reservations of one room from a ReservationViewModel. Tapping a row asks for
 * confirmation in a modal SubmitDialog. A yes keeps that row's id in GuestId and closes the
 * window, while a no clears GuestId. The close button only hides the window, so GuestId stays null
 * unless a row was confirmed. The scroll buttons move an index through the list and bring that row
 * into view.
 */
using Resto.Front.Api.CallaZa.Properties;
using Resto.Front.Api.UI;
using System.Windows;
using System.Windows.Controls;

namespace Resto.Front.Api.CallaZa
{
    public partial class Reservation : Window
    {
        private readonly ReservationViewModel viewModel;
        public string GuestId { get; private set; }
        private int selectedIndex = 0;
        private Border lastSelectedBorder;
        public bool Submitted { get; private set; }
        public string ReservationHeader => "Бронирование для номера " + viewModel.RoomNumber;
        public IViewManager ViewManager { get; private set; }

        public Reservation(IViewManager viewManager,
            ReservationViewModel viewModel)
        {
            InitializeComponent();
            ViewManager = viewManager;
            this.viewModel = viewModel;
            DataContext = viewModel;
            // Window sizes come from setting percentages of the working area of the screen at the
            // window's position, its pixels turned into device-independent units by the display
            // scale, e.g. 80% of 1920 pixels at 100% gives width 1536, at 150% width 1024.
            var screen = System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)this.Left, (int)this.Top));
            var dpi = System.Windows.Media.VisualTreeHelper.GetDpi(this);
            Width = (int)(Settings.Default.window_width_percent / 100.0m * screen.WorkingArea.Width / (decimal)dpi.DpiScaleX);
            Height = (int)(Settings.Default.window_height_percent / 100.0m * screen.WorkingArea.Height / (decimal)dpi.DpiScaleY);
            FontSize = Settings.Default.font_size;
        }

        /// <summary>
        /// Hides rather than closes, so the window object and its GuestId stay readable by the
        /// caller.
        /// </summary>
        private void Close_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// GuestId is set before the dialog and cleared again on refusal. Dispatcher.Invoke with
        /// ShowDialog blocks until the dialog closes, so dialog is set when Submitted is read.
        /// </summary>
        private void Row_Selected(object sender, System.Windows.Input.InputEventArgs e)
        {
            if (sender is Border border &&
                border.DataContext is ReservationItem selectedItem)
            {
                lastSelectedBorder = border;
                GuestId = selectedItem.Id;
                SubmitDialog dialog = null;

                Application.Current.Dispatcher.Invoke(() =>
                {
                    dialog = new SubmitDialog(data: selectedItem.Name);
                    dialog.ShowDialog();
                });
                // Submitted is true only after the dialog's yes button.
                if (dialog.Submitted)
                {
                    this.Close();
                }
                else
                {
                    GuestId = null;
                }
            }
        }

        /// <summary>
        /// The index stays in 0 to Count minus 1. For example, with 5 items the down button stops
        /// at 4. This index is separate from the row picked by tapping.
        /// </summary>
        private void ScrollDown_Click(object sender, RoutedEventArgs e)
        {
            if (selectedIndex < viewModel.ReservationItems.Count - 1)
            {
                selectedIndex++;
                ScrollToSelectedIndex(selectedIndex);
            }
        }
        private void ScrollUp_Click(object sender, RoutedEventArgs e)
        {
            if (selectedIndex > 0)
            {
                selectedIndex--;
                ScrollToSelectedIndex(selectedIndex);
            }
        }
        /// <summary>
        /// ContainerFromIndex gives null for a row whose container is not generated, and then
        /// nothing scrolls.
        /// </summary>
        private void ScrollToSelectedIndex(int index)
        {
            if (ReservationItemsControl.ItemContainerGenerator.ContainerFromIndex(index) is FrameworkElement container)
            {
                container.BringIntoView();
            }
        }
    }
}
