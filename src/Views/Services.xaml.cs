using System.Windows;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for Services.xaml
    /// </summary>
    public partial class Services : Window
    {
        /// <summary>
        /// Shows an empty grid; there is no logic behind it.
        /// </summary>
        public Services()
        {
            InitializeComponent();
        }
    }
}
