/*
 * Records audio from a capture device into a WAV file and plays MP3 or WAV files, keeping all
 * state in static fields so only one recording and one playback exist at a time. Recording opens a
 * WaveIn in the requested format with a matching WaveFileWriter, and the DataAvailable handler
 * appends each buffer until RecordingStopped disposes both. Playback goes through plyInit, which
 * first tears down earlier playback with plyDeInit, then builds a new WaveOut over the stream from
 * CreateInputStream; plyPlay calls plyInit on demand. Volume, position and length all act on
 * volumeStream and return zero defaults when nothing is loaded.
 */
using System;
using System.Text;
using NAudio.Wave;
using NAudio;

namespace MBOXServer {
    class MBOXAudio {
        static IWavePlayer waveOutDevice;
        static WaveStream mainOutputStream;
        /// <summary>
        /// Holds the same WaveChannel32 object that CreateInputStream returns and plyInit stores in
        /// mainOutputStream, so position and length are in bytes of its converted output.
        /// </summary>
        static WaveChannel32 volumeStream;

        static WaveIn recwaveIn;
        static WaveFileWriter recwriter;


        //record sounds to file
        public static void recStopRecToFile()
        {
            // Only asks the device to stop; closing the file happens later in the RecordingStopped
            // handler.
            if (recwaveIn != null)
                recwaveIn.StopRecording();
        }


        static string recfilePath = "";
        public static bool recStartRecToFile(int _devNum, int _rate, int _bits, int _chanels, string _infilePath)
        {
            try
            {
                recfilePath = _infilePath;
                // Unhooking the old handlers before disposing keeps the old device's stop event
                // from closing or nulling the new writer.
                recReleaseCapture();

                recwaveIn = new WaveIn();
                recwaveIn.DeviceNumber = _devNum;
                recwaveIn.DataAvailable += recwaveIn_DataAvailable;
                recwaveIn.RecordingStopped += recwaveIn_RecordingStopped;
                // For example 44100, 16, 2 gives 4-byte frames, or 176400 bytes of data per second
                // in the file.
                recwaveIn.WaveFormat = new WaveFormat(_rate, _bits, _chanels);

                // The writer takes the capture format, so the header describes the raw buffers the
                // handler writes.
                recwriter = new WaveFileWriter(recfilePath, recwaveIn.WaveFormat);

                recwaveIn.StartRecording();
                return true;
            }
            catch (Exception)
            {
                // A failure in device, format or file creation ends here with both fields null.
                recReleaseCapture();
                return false;
            }
        }

        private static void recReleaseCapture()
        {
            if (recwaveIn != null)
            {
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
            // Only the first BytesRecorded bytes of the buffer hold new data.
            recwriter.Write(e.Buffer, 0, e.BytesRecorded);
        }

        static void recwaveIn_RecordingStopped(object sender, EventArgs e)
        {
            // Closing the writer here is what completes the WAV file's header.
            recwaveIn.Dispose();
            recwaveIn = null;
            recwriter.Close();
            recwriter = null;
        }


        //player

        static bool isInited = false;

        //wave stream
        private static WaveStream CreateInputStream(string _fileName)
        {
            WaveChannel32 inputStream;
            // The extension match is case-sensitive, so a name ending ".MP3" reaches the
            // exception.
            if (_fileName.EndsWith(".mp3"))
            {
                WaveStream mp3Reader = new Mp3FileReader(_fileName);
                inputStream = new WaveChannel32(mp3Reader);
            }
            else if (_fileName.EndsWith(".wav"))
            {
                WaveStream waveInput = new WaveFileReader(_fileName);

                // Compressed WAV data is decoded to PCM first; BlockAlignReductionStream lets
                // reads and seeks use sizes that are not multiples of the codec block.
                if (waveInput.WaveFormat.Encoding != WaveFormatEncoding.Pcm)
                {
                    waveInput = WaveFormatConversionStream.CreatePcmStream(waveInput);
                    waveInput = new BlockAlignReductionStream(waveInput);
                }


                // Keeps rate and channels and changes only sample size, e.g. 8-bit mono 22050 Hz
                // becomes 16-bit mono 22050 Hz.
                if (waveInput.WaveFormat.BitsPerSample != 16)
                {
                    var outFormat = new WaveFormat(waveInput.WaveFormat.SampleRate, 16, waveInput.WaveFormat.Channels);
                    waveInput = new WaveFormatConversionStream(outFormat, waveInput);
                }
                inputStream = new WaveChannel32(waveInput);
            }
            else
            {
                throw new InvalidOperationException("Unsupported extension");
            }


            volumeStream = inputStream;
            // With padding off, reads end at the stream's length, so playback stops at the end of
            // the file and Position can reach Length.
            volumeStream.PadWithZeroes = false;
            return volumeStream;
        }


        //player events


        static void _iWavePlayer_PlaybackStopped(object sender, EventArgs e)
        {
            // Only a stop at the end of the stream releases everything, so the next plyPlay
            // reloads the file; a stop before the end keeps it loaded.
            if (volumeStream != null && volumeStream.Position >= volumeStream.Length)
            plyDeInit();
        }


        //player functions
        public static bool plyInit(string _infilePath)
        {
            try
            {
                // After this teardown waveOutDevice is null, so a fresh WaveOut is built on each
                // call.
                plyDeInit();
                //initialize output

                if (waveOutDevice == null)
                {
                    waveOutDevice = new WaveOut();
                    waveOutDevice.PlaybackStopped += _iWavePlayer_PlaybackStopped;
                }

                mainOutputStream = CreateInputStream(_infilePath);
                // isInited becomes true only after Init succeeds.
                waveOutDevice.Init(mainOutputStream);
                isInited = true;
                return true;
            }
            catch
            {
                plyDeInit();
                return false;
            }
        }

        public static void plyDeInit()
        {
            try
            {

                if (waveOutDevice != null) waveOutDevice.Stop();
                if (mainOutputStream != null)
                {
                    // volumeStream and mainOutputStream refer to the same object.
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
            catch { }
        }


        public static bool plyisInited()
        {
            return isInited;
        }


        public static bool plyPlay(string _infilePath)
        {

            // When already initialized the path is not used and playback resumes the loaded stream
            // from its current position.
            if (isInited)
            {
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
                // Rewinds so the next plyPlay starts from the beginning while the file stays
                // loaded.
                volumeStream.Position = 0;
            }
        }


        public static void plySetVolume(float _volume)
        {
            if (volumeStream != null)
            {
                // Negative values become 0; there is no upper bound, so values above 1 pass
                // straight to WaveChannel32.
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
            else
            {
                return 0f;
            }
        }

        public static void plySetTrackPosition(long _pos)
        {
            if (volumeStream != null)
            {
                // Positions past the end clamp to Length, e.g. 5000000 on a 4000000-byte stream
                // becomes 4000000.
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
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Length in bytes of the converted stream, or 0 when nothing is loaded.
        /// </summary>
        public static long plyGetTrackLength()
        {
            if (volumeStream != null)
            {
                return volumeStream.Length;
            }
            else
            {
                return 0;
            }
        }
    }
}
