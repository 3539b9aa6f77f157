/*
 * Declares an empty class whose constructor does nothing.
 */
using ZENROVIK.Views;
using System.Windows;
using System.Windows.Controls;

namespace ZENROVIK.ViewModels
{
    class DialerUC
    {
        public DialerUC()
        {

        }
    }
}
