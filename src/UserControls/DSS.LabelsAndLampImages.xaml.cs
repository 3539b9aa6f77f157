/*
 * Fills the window's sixty key captions from a string array and turns a small integer lamp state
 * into a WPF pack URI for a lamp image. Four lookup methods cover red and green images, each with
 * its own set of file names, and share the same scheme: values 1 to 6 pick a numbered GIF, 7 picks
 * a still PNG, and any other value keeps a default URI. The methods only return URIs and set no
 * image themselves, so the caller must assign the result to an image source. The only state
 * touched is the named text elements written by setLabelText.
 */
using ZENROVIK.UserControls;
using System;
using System.Windows;
using System.Windows.Controls;
using XamlAnimatedGif;
namespace ZENROVIK.UserControls
{
    public partial class DSS : Window
    {
        /// <summary>
        /// Copies captions into the text elements by fixed position, leaving element 0 of the array
        /// unread, so slot 1 of the array is the caption of txtKey1. The array must hold at least
        /// 60 entries and also reach index NO_OF_FKEY, or an IndexOutOfRangeException stops the
        /// copy partway, after some captions have already changed.
        /// </summary>
        public void setLabelText(string[] labelText)
        {
            // Each line writes one caption directly, with no null or length check, so a null entry
            // is passed straight to the Text property.
            txtKey1.Text = labelText[1];
            txtKey2.Text = labelText[2];
            txtKey3.Text = labelText[3];
            txtKey4.Text = labelText[4];
            txtKey5.Text = labelText[5];
            txtKey6.Text = labelText[6];
            txtKey7.Text = labelText[7];
            txtKey8.Text = labelText[8];
            txtKey9.Text = labelText[9];
            txtKey10.Text = labelText[10];
            txtKey11.Text = labelText[11];
            txtKey12.Text = labelText[12];
            txtKey13.Text = labelText[13];
            txtKey14.Text = labelText[14];
            txtKey15.Text = labelText[15];
            txtKey16.Text = labelText[16];
            txtKey17.Text = labelText[17];
            txtKey18.Text = labelText[18];
            txtKey19.Text = labelText[19];
            txtKey20.Text = labelText[20];
            txtKey21.Text = labelText[21];
            txtKey22.Text = labelText[22];
            txtKey23.Text = labelText[23];
            txtKey24.Text = labelText[24];
            txtKey25.Text = labelText[25];
            txtKey26.Text = labelText[26];
            txtKey27.Text = labelText[27];
            txtKey28.Text = labelText[28];
            txtKey29.Text = labelText[29];
            txtKey30.Text = labelText[30];
            txtKey31.Text = labelText[31];
            txtKey32.Text = labelText[32];
            txtKey33.Text = labelText[33];
            txtKey34.Text = labelText[34];
            txtKey35.Text = labelText[35];
            txtKey36.Text = labelText[36];
            txtKey37.Text = labelText[37];
            txtKey38.Text = labelText[38];
            txtKey39.Text = labelText[39];
            txtKey40.Text = labelText[40];
            txtKey41.Text = labelText[41];
            txtKey42.Text = labelText[42];
            txtKey43.Text = labelText[43];
            txtKey44.Text = labelText[44];
            txtKey45.Text = labelText[45];
            txtKey46.Text = labelText[46];
            txtKey47.Text = labelText[47];
            txtKey48.Text = labelText[48];
            txtKey49.Text = labelText[49];
            txtKey50.Text = labelText[50];
            txtKey51.Text = labelText[51];
            txtKey52.Text = labelText[52];
            txtKey53.Text = labelText[53];
            txtKey54.Text = labelText[54];
            txtKey55.Text = labelText[55];
            txtKey56.Text = labelText[56];
            txtKey57.Text = labelText[57];
            txtKey58.Text = labelText[58];
            txtKey59.Text = labelText[59];
            // Unlike the lines above, this caption is read through the NO_OF_FKEY constant instead
            // of a literal index, so changing that constant changes which entry lands in txtKey60.
            txtKey60.Text = labelText[NO_OF_FKEY];
        }

        /// <summary>
        /// Maps a lamp state to a red image whose GIF names use two digits, so RedBlink(3) yields
        /// Images/Red-Grey-Pattern03.gif.
        /// </summary>
        public Uri RedBlink(int Lamp)
        {
            // Fallback for any value outside 1 to 7, such as 0, 8 or a negative number, which
            // resolves under Resources and not Images; for example RedBlink(0) returns
            // Resources/Red-Grey-Pattern1.gif.
            var uri = new Uri(@"pack://application:,,,/Resources/Red-Grey-Pattern1.gif", UriKind.Absolute);
            // A matched case overwrites the fallback URI, and a value with no case falls through
            // to the return with the fallback intact.
            switch (Lamp)
            {
                case 1:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern01.gif", UriKind.Absolute);
                    break;
                case 2:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern02.gif", UriKind.Absolute);
                    break;
                case 3:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern03.gif", UriKind.Absolute);
                    break;
                case 4:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern04.gif", UriKind.Absolute);
                    break;
                case 5:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern05.gif", UriKind.Absolute);
                    break;
                case 6:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern06.gif", UriKind.Absolute);
                    break;
                case 7:
                    // State 7 is the only case that returns a PNG and not a GIF.
                    uri = new Uri(@"pack://application:,,,/Images/Red-Lamp.png", UriKind.Absolute);
                    break;

            }
            return uri;
        }
        /// <summary>
        /// Green counterpart that uses single-digit GIF names, so GreenFullBlink(4) yields
        /// Images/Green-Grey-Pattern4.gif.
        /// </summary>
        public Uri GreenFullBlink(int Lamp)
        {
            // Used when no case below matches, and points into Resources and not Images.
            var uri = new Uri(@"pack://application:,,,/Resources/Green-Grey-Pattern1.gif", UriKind.Absolute);
            switch (Lamp)
            {
                case 1:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern1.gif", UriKind.Absolute);
                    break;
                case 2:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern2.gif", UriKind.Absolute);
                    break;
                case 3:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern3.gif", UriKind.Absolute);
                    break;
                case 4:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern4.gif", UriKind.Absolute);
                    break;
                case 5:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern5.gif", UriKind.Absolute);
                    break;
                case 6:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern6.gif", UriKind.Absolute);
                    break;
                case 7:
                    // State 7 selects the full green PNG, a different file from the one GreenBlink
                    // returns for 7.
                    uri = new Uri(@"pack://application:,,,/Images/Green-full-Lamp.png", UriKind.Absolute);
                    break;

            }
            return uri;
        }

        /// <summary>
        /// Same scheme as GreenFullBlink with red files, and single-digit names that differ from
        /// the two-digit names RedBlink returns for the same state; RedFullBlink(2) yields
        /// Images/Red-Grey-Pattern2.gif while RedBlink(2) yields Red-Grey-Pattern02.gif.
        /// </summary>
        public Uri RedFullBlink(int Lamp)
        {
            // Same fallback path as RedBlink, taken for any value outside 1 to 7.
            var uri = new Uri(@"pack://application:,,,/Resources/Red-Grey-Pattern1.gif", UriKind.Absolute);
            switch (Lamp)
            {
                case 1:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern1.gif", UriKind.Absolute);
                    break;
                case 2:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern2.gif", UriKind.Absolute);
                    break;
                case 3:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern3.gif", UriKind.Absolute);
                    break;
                case 4:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern4.gif", UriKind.Absolute);
                    break;
                case 5:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern5.gif", UriKind.Absolute);
                    break;
                case 6:
                    uri = new Uri(@"pack://application:,,,/Images/Red-Grey-Pattern6.gif", UriKind.Absolute);
                    break;
                case 7:
                    uri = new Uri(@"pack://application:,,,/Images/Red-full-Lamp.png", UriKind.Absolute);
                    break;

            }
            return uri;
        }
        /// <summary>
        /// The only lookup with a case for 0, so values 0 to 7 pick an Images file and only values
        /// outside that range keep the fallback.
        /// </summary>
        public Uri GreenBlink(int Lamp)
        {
            var uri = new Uri(@"pack://application:,,,/Resources/Green-Grey-Pattern1.gif", UriKind.Absolute);
            switch (Lamp)
            {
                // State 0 returns the same single-digit file that GreenFullBlink returns for 1.
                case 0:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern1.gif", UriKind.Absolute);
                    break;
                case 1:
                    // States 1 to 6 use two-digit names, so GreenBlink(1) yields
                    // Green-Grey-Pattern01.gif while state 0 uses the single-digit
                    // Green-Grey-Pattern1.gif.
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern01.gif", UriKind.Absolute);
                    break;
                case 2:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern02.gif", UriKind.Absolute);
                    break;
                case 3:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern03.gif", UriKind.Absolute);
                    break;
                case 4:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern04.gif", UriKind.Absolute);
                    break;
                case 5:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern05.gif", UriKind.Absolute);
                    break;
                case 6:
                    uri = new Uri(@"pack://application:,,,/Images/Green-Grey-Pattern06.gif", UriKind.Absolute);
                    break;
                case 7:
                    // State 7 gives the plain green PNG and not the full one.
                    uri = new Uri(@"pack://application:,,,/Images/Green-Lamp.png", UriKind.Absolute);
                    break;

            }
            // Each call builds new Uri objects and keeps no cache, so repeated calls with the same
            // state return equal but separate instances.
            return uri;
        }
    }
}
