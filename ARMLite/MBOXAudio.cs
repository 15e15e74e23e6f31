/*
 * Wraps NAudio for two separate static jobs: recording a capture device into a WAV file, and
 * playing one MP3 or WAV file with volume and position control. Recording builds a WaveIn and a
 * WaveFileWriter; DataAvailable appends captured bytes to the writer, and RecordingStopped
 * disposes both. Playback tears down earlier state, creates a WaveOut and feeds it the
 * WaveChannel32 built by CreateInputStream, which mainOutputStream and volumeStream then both
 * reference. plyPlay initializes on demand, while the volume and position methods do nothing or
 * return 0 until a stream exists. Because every field is static, at most one recording and one
 * playback exist per process.
 */
using System;
using System.Text;
using NAudio;
using NAudio.Wave;

namespace ARMLite
{
    class MBOXAudio
    {
        private static NAudio.Wave.IWavePlayer waveOutDevice;
        private static WaveStream mainOutputStream;
        private static WaveChannel32 volumeStream;

        private static WaveIn recwaveIn;
        private static WaveFileWriter recwriter;
        /// <summary>
        /// Set true only after waveOutDevice.Init succeeds; plyDeInit clears it.
        /// </summary>
        private static bool isInited = false;
        private static string recfilePath = "";

        public static void recStopRecToFile()
        {
            if (recwaveIn != null)
            {
                // The writer is not closed here; the RecordingStopped handler closes it once the
                // device reports the stop.
                recwaveIn.StopRecording();
            }
        }

        /// <summary>
        /// Returns false if the device, format or file path is rejected. recfilePath keeps the new
        /// path; the device and writer are released.
        /// </summary>
        public static bool recStartRecToFile(int _devNum, int _rate, int _bits, int _chanels, string _infilePath)
        {
            try
            {
                recfilePath = _infilePath;
                // Any earlier recording is released and its file closed before the new device is
                // built.
                recReleaseCapture();
                recwaveIn = new WaveIn();
                recwaveIn.DeviceNumber = _devNum;
                // Handlers are attached before StartRecording so no captured buffer is missed.
                recwaveIn.DataAvailable += recwaveIn_DataAvailable;
                recwaveIn.RecordingStopped += recwaveIn_RecordingStopped;
                recwaveIn.WaveFormat = new WaveFormat(_rate, _bits, _chanels);
                // The writer takes the device's format so the header matches the bytes written.
                recwriter = new WaveFileWriter(recfilePath, recwaveIn.WaveFormat);
                recwaveIn.StartRecording();
                return true;
            }
            catch (Exception)
            {
                recReleaseCapture();
                return false;
            }
        }

        private static void recReleaseCapture()
        {
            if (recwaveIn != null)
            {
                // Unsubscribing first keeps this device's handlers from running after release and
                // touching the fields that a new recording will reuse.
                recwaveIn.DataAvailable -= recwaveIn_DataAvailable;
                recwaveIn.RecordingStopped -= recwaveIn_RecordingStopped;
                recwaveIn.Dispose();
                recwaveIn = null;
            }
            if (recwriter != null)
            {
                recwriter.Close();
                recwriter = null;
            }
        }



        static void recwaveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            // Only BytesRecorded bytes are valid; if a buffer holds 600 recorded bytes, exactly
            // 600 are written.
            recwriter.Write(e.Buffer, 0, e.BytesRecorded);
        }

        static void recwaveIn_RecordingStopped(object sender, EventArgs e)
        {
            recwaveIn.Dispose();
            recwaveIn = null;
            // Closing the writer completes the WAV file on disk.
            recwriter.Close();
            recwriter = null;
        }

        private static WaveStream CreateInputStream(string _fileName)
        {
            WaveChannel32 inputStream;
            // The extension test is case-sensitive, so a name ending in ".MP3" reaches the throw.
            if (_fileName.EndsWith(".mp3"))
            {
                inputStream = new WaveChannel32(new NAudio.Wave.Mp3FileReader(_fileName));
            }
            else if (_fileName.EndsWith(".wav"))
            {
                WaveStream readerStream = new WaveFileReader(_fileName);
                if (readerStream.WaveFormat.Encoding != WaveFormatEncoding.Pcm)
                {
                    // Non-PCM WAV data is decoded to PCM, and BlockAlignReductionStream lets reads
                    // and seeks ignore the converter's block boundaries.
                    readerStream = WaveFormatConversionStream.CreatePcmStream(readerStream);
                    readerStream = new BlockAlignReductionStream(readerStream);
                }
                if (readerStream.WaveFormat.BitsPerSample != 16)
                {
                    // Keeps rate and channel count and changes only the sample size; for example,
                    // 44100 Hz 8-bit stereo becomes 44100 Hz 16-bit stereo.
                    var format = new WaveFormat(readerStream.WaveFormat.SampleRate, 16, readerStream.WaveFormat.Channels);
                    readerStream = new WaveFormatConversionStream(format, readerStream);
                }
                // WaveChannel32 outputs 32-bit float stereo and supplies the Volume property used
                // below.
                inputStream = new WaveChannel32(readerStream);
            }
            else
            {
                throw new InvalidOperationException("Unsupported extension");
            }
            // Assigned as a side effect; plyInit stores the same object in mainOutputStream.
            volumeStream = inputStream;
            // Without padding, Read returns 0 at the end, so playback stops instead of producing
            // endless silence.
            volumeStream.PadWithZeroes = false;
            return volumeStream;
        }

   
        private static void _iWavePlayer_PlaybackStopped(object sender, EventArgs e)
        {
            
        }

        public static bool plyInit(string _infilePath)
        {
            try
            {
                // After a successful plyDeInit, waveOutDevice is null, so a fresh WaveOut is
                // created every time.
                plyDeInit();

                if (waveOutDevice == null)
                {
                    waveOutDevice = new WaveOut();
                    waveOutDevice.PlaybackStopped += _iWavePlayer_PlaybackStopped;
                }

                mainOutputStream = CreateInputStream(_infilePath);

                waveOutDevice.Init(mainOutputStream);
                
                isInited = true;
                return true;
            }
            catch
            {
                // Init or stream creation failed, so any partly built device and stream are
                // released.
                plyDeInit();
                return false;
            }
        }

        public static void plyDeInit()
        {
            try
            {
                if (waveOutDevice != null)
                {
                    waveOutDevice.Stop();
                }
                if (mainOutputStream != null)
                {
                    volumeStream.Close();
                    volumeStream = null;
                    mainOutputStream.Close();
                    mainOutputStream = null;
                }
                if (waveOutDevice != null)
                {
                    waveOutDevice.Dispose();
                    waveOutDevice = null;
                }
                isInited = false;
            }
            catch
            {
            }
        }

        public static bool plyisInited()
        {
            return isInited;
        }

        public static bool plyPlay(string _infilePath)
        {
            if (isInited == true)
            {
                // The path argument is ignored once initialized; a different file needs plyInit or
                // plyDeInit first.
                waveOutDevice.Play();
                return true;
            }
            else
            {
                if (plyInit(_infilePath))
                {
                    waveOutDevice.Play();
                    return true;
                }
                else return false;
            }
        }

        public static void plyPause()
        {
            if (waveOutDevice != null)
            {
                // Pause keeps the stream position, so the next plyPlay resumes from there.
                waveOutDevice.Pause();
            }
        }

        public static void plyStop()
        {
            if (waveOutDevice != null)
            {
                waveOutDevice.Stop();
            }
            if (volumeStream != null)
            {
                // Rewinds without deinitializing, so the next plyPlay starts the same file from
                // the beginning.
                volumeStream.Position = 0;
            }
        }

        public static void plySetVolume(float  _volume)
        {
            if (volumeStream != null)
            {
                // Negative values are clamped to 0; no upper bound is applied here.
                if (_volume >= 0)
                {
                    volumeStream.Volume = _volume;
                }
                else
                {
                    volumeStream.Volume = 0;
                }
            }
        }

        public static float plyGetVolume()
        {
            if (volumeStream != null)
            {
                return volumeStream.Volume;
            }
            else return 0;
        }

        public static void plySetTrackPosition(long _pos)
        {
            if (volumeStream != null)
            {
                // Positions are byte offsets in the 32-bit float stereo output, not seconds, and
                // values past the end are clamped to Length.
                if (_pos < volumeStream.Length)
                {
                    volumeStream.Position = _pos;
                }
                else
                {
                    volumeStream.Position = volumeStream.Length;
                }
            }
        }

        public static long plyGetTrackPosition()
        {
            if (volumeStream != null)
            {
                return volumeStream.Position;
            }
            else return 0;
        }

        public static long plyGetTrackLength()
        {
            if (volumeStream != null)
            {
                // Length is in bytes of float stereo output; for example, one second at 44100 Hz
                // is 44100 × 8 = 352800 bytes.
                return volumeStream.Length;
            }
            else return 0;
        }

    }
}
