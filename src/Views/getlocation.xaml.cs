using System.Windows;

namespace ZENROVIK.Views
{
    /// <summary>
    /// Interaction logic for getLocation.xaml
    /// </summary>
    public partial class getLocation : Window
    {
        /// <summary>
        /// All content of this window comes from its XAML; the constructor only loads it.
        /// </summary>
        public getLocation()
        {
            InitializeComponent();
        }
    }
}
