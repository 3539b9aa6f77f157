/*
 * Trims WAV files with NAudio and plays one ringtone at a time through System.Media.SoundPlayer.
 * TrimWavFile copies short files whole. Otherwise it converts the start and end times into
 * block-aligned byte offsets, and the private overload copies that byte range into a new file with
 * the same format. playWavFile, stopWavFile and isPlaying share the static player and flag, so
 * stopWavFile acts only on the player made by the latest playWavFile call.
 */
using NAudio.Wave;
using System;
using System.Media;

namespace ZENROVIK.Helpers
{
    public class WavFileManager
    {
        /// <summary>
        /// Set by playWavFile and cleared only by stopWavFile, so it stays true after a sound
        /// finishes on its own.
        /// </summary>
        private static bool isStillPlaying;
        private static SoundPlayer ringTonePlayer_;
        public static bool TrimWavFile(string inPath, string outPath, TimeSpan cutFromStart, TimeSpan endTime)
        {
            Logger.Log(LogLevel.Debug, ">> inPath :: " + inPath + " outPath :: " + outPath, "", "TrimWavFile");
            bool result = false;
            try
            {
                using (WaveFileReader reader = new WaveFileReader(inPath))
                {
                    // Files of 30 seconds or less are copied whole, overwriting outPath, and the
                    // cut times are ignored.
                    if (reader.TotalTime <= new TimeSpan(0,0,30))
                    {
                        System.IO.File.Copy(inPath, outPath, true);
                        result = true;
                    }
                    else
                    {
                        using (WaveFileWriter writer = new WaveFileWriter(outPath, reader.WaveFormat))
                        {
                            // Integer division drops the fraction. At 44100 Hz, 16-bit stereo, the
                            // rate is 176400 bytes per second, which becomes 176 per millisecond,
                            // so long offsets land slightly early.
                            int bytesPerMillisecond = reader.WaveFormat.AverageBytesPerSecond / 1000;
                            int startPos = (int)cutFromStart.TotalMilliseconds * bytesPerMillisecond;
                            // Rounds down to a whole sample frame so reading starts on a frame
                            // boundary; with BlockAlign 4, an offset of 1002 becomes 1000.
                            startPos = startPos - startPos % reader.WaveFormat.BlockAlign;

                            // endTime is a position measured from the start of the file, not a
                            // length. An end at or before the start produces a file with no audio
                            // data.
                            int endOffset = (int)endTime.TotalMilliseconds * bytesPerMillisecond;
                            int endPos = endOffset - endOffset % reader.WaveFormat.BlockAlign;

                            TrimWavFile(reader, writer, startPos, endPos);
                            result = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = false;
                Logger.LogException("TRIM WAV FILE", ex, "TrimWavFile");
            }

            Logger.Log(LogLevel.Debug, "<< result :: " + result, "", "TrimWavFile");
            return result;
        }

        /// <summary>
        /// Copies in chunks of up to 1024 bytes from startPos until endPos, or until Read returns 0
        /// at the end of the data. For example, a 2500-byte range is read as 1024, 1024 and 452
        /// bytes. Errors here are logged and not rethrown.
        /// </summary>
        private static void TrimWavFile(WaveFileReader reader, WaveFileWriter writer, int startPos, int endPos)
        {
            try
            {
                reader.Position = startPos;
                byte[] buffer = new byte[1024];
                while (reader.Position < endPos)
                {
                    int bytesRequired = (int)(endPos - reader.Position);
                    if (bytesRequired > 0)
                    {
                        int bytesToRead = Math.Min(bytesRequired, buffer.Length);
                        int bytesRead = reader.Read(buffer, 0, bytesToRead);
                        if (bytesRead > 0)
                        {
                            writer.WriteData(buffer, 0, bytesRead);
                        }
                        else
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException("ACTUAL TRIM AND WRITE WAV FILE", e, "TrimWavFile");
            }
        }
        public static void playWavFile(string ringtonePath)
        {
            Logger.Log(LogLevel.Debug, ">>" + ringtonePath, "", "playWavFile");
            ringTonePlayer_ = new SoundPlayer();
            ringTonePlayer_.SoundLocation = ringtonePath;
            try
            {
                isStillPlaying = true;
                // Play returns immediately and the sound plays on another thread; a missing or
                // unreadable file raises an exception, which is logged here.
                ringTonePlayer_.Play();
            }
            catch (Exception e)
            {
                Logger.LogException("wavPlayer Exception", e, "playWavFile");
            }

            Logger.Log(LogLevel.Debug, "<<", "", "playWavFile");
        }

        public static void stopWavFile()
        {
            Logger.Log(LogLevel.Debug, ">>", "", "stopWavFile");
            // Before the first playWavFile call there is no player, so nothing happens.
            if (ringTonePlayer_ != null)
            {
                ringTonePlayer_.Stop();
                isStillPlaying = false;
            }
            Logger.Log(LogLevel.Debug, "<<", "", "stopWavFile");
        }

        public static bool isPlaying()
        {
            return isStillPlaying;
        }
    }
}
