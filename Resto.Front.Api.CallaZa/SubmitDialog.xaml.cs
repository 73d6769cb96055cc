/*
 * Yes/no confirmation window that shows the given text through an anonymous DataContext with a
 * Data property. Yes sets Submitted and closes. No, or closing any other way, leaves Submitted
 * false. Callers read Submitted after ShowDialog returns.
 */
using Resto.Front.Api.UI;
using System.Windows;

namespace Resto.Front.Api.CallaZa
{
    /// <summary>
    /// Логика взаимодействия для SubmitDialog.xaml
    /// </summary>
    public partial class SubmitDialog : Window
    {
        private string SelectedGuest;
        internal bool Submitted { get; private set; }
        public SubmitDialog(string data)
        {
            InitializeComponent();
            this.DataContext = new
            {
                Data = data
            };
        }
        private void Yes_Click(object sender, RoutedEventArgs e)
        {
            Submitted = true;
            this.Close();
        }

        private void No_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
