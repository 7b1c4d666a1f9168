/*
 * Converts a media file by running an external encoder executable with a command line built from
 * the configured properties. Callers set the input and output paths, an optional frame size and
 * bitrate settings, then call Run, which queues the work on the thread pool and returns at once.
 * The worker builds the arguments, starts the encoder, waits for it to exit and then raises
 * Completed on the pool thread.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using JalleTec.Media.Core.Base.Utils;
using JalleTec.Media.Core.Converter;

namespace JalleTec.Media.Core.FFMpegAdapter
{
    public class FlashConverter : IConverter, IDisposable
    {
        private string mPathToFFMpeg;
        private string mInputFile;
        private string mOutputFile;
        private Size mOutputSize;
        /// <summary>
        /// Set only by the OutputSize setter, so a -s option is added once OutputSize has been
        /// assigned, even if it is assigned an empty size.
        /// </summary>
        private bool mUseOutputSize;
        /// <summary>
        /// While Bitrate equals 200, the worker adds no bitrate options, whatever the type or
        /// limits are.
        /// </summary>
        private int mBitrate = 200;
        private BitrateType mBitrateType;
        private int mBitrateMinimum;
        private int mBitrateMaximum;

        /// <summary>
        /// The path is checked only here and not again before the encoder is started.
        /// </summary>
        public FlashConverter(string pathToFFMpeg)
        {
            mPathToFFMpeg = pathToFFMpeg;
            if(!File.Exists(mPathToFFMpeg))
                throw new Converter.Exceptions.FFMPEGNotFoundException();
        }

        public string InputFile
        {
            get { return mInputFile; }
            set { mInputFile = value; }
        }

        public string OutputFile
        {
            get { return mOutputFile; }
            set { mOutputFile = value; }
        }

        public Size OutputSize
        {
            get { return mOutputSize; }
            set { mOutputSize = value; mUseOutputSize = true; }
        }


        public BitrateType BitrateType
        {
            get { return mBitrateType; }
            set { mBitrateType = value; }
        }


        public int Bitrate
        {
            get { return mBitrate; }
            set { mBitrate = value; }
        }

        public int BitrateMinimum
        {
            get { return mBitrateMinimum; }
            set { mBitrateMinimum = value; }
        }

        public int BitrateMaximum
        {
            get { return mBitrateMaximum; }
            set { mBitrateMaximum = value; }
        }


        public event EventHandler<ProgressEventArgs> ProgressEvent;
        public event DSCompletedDelegate Completed;

        public void Run()
        {
            // Returns before the conversion runs; the worker reads the properties when it starts,
            // and Completed is the only sign that it finished.
            ThreadPool.QueueUserWorkItem(RunAsync);
        }

        
        private void RunAsync(Object obj)
        {
            try
            {
                StringBuilder argBuilder = new StringBuilder();
                // With input a.avi, output b.flv, OutputSize 320x240 and default bitrate, the
                // arguments become ' -i "a.avi" -ar 44100 -s 320x240 "b.flv"'.
                argBuilder.Append(" -i ");
                argBuilder.Append("\"" + mInputFile + "\"");
                argBuilder.Append(" -ar 44100");
                if (mUseOutputSize)
                    argBuilder.Append(" -s " + mOutputSize.Width + "x" + mOutputSize.Height);

                // CBR passes the rate with -b; any other type passes limits only if 0 < minimum <
                // maximum, so 100 and 400 give ' -maxrate 400 -minrate 100', while 400 and 100 add
                // nothing.
                if (Bitrate != 200)
                {
                    if (BitrateType == BitrateType.CBR)
                    {
                        argBuilder.Append(" -b " + Bitrate);
                    }
                    else if (BitrateMaximum > BitrateMinimum && BitrateMinimum > 0)
                    {
                        argBuilder.Append(" -maxrate " + BitrateMaximum + " -minrate " + BitrateMinimum);
                    }
                }
                
                argBuilder.Append(" \"" + mOutputFile + "\"");

                Console.WriteLine(argBuilder.ToString());


                ProcessStartInfo psi = new ProcessStartInfo(mPathToFFMpeg);
                psi.CreateNoWindow = false;
                psi.UseShellExecute = false;
                psi.RedirectStandardError = false;
                // Output is not redirected, so the encoder writes to its own console and
                // WaitForExit cannot stall on full pipes.
                psi.RedirectStandardOutput = false;
               

                psi.Arguments = argBuilder.ToString();

                
                Process process = Process.Start(psi);
                process.WaitForExit();

                Console.WriteLine("exit code: " + process.ExitCode);
                // Completed is raised whether or not the encoder failed; a non-zero exit code, or
                // an encoder that does not run at all, shows the message box.
                if (process.ExitCode != 0)
                    System.Windows.Forms.MessageBox.Show("Konvertierung fehlgeschlagen. Die ausgewählte Videodatei kann nicht konvertiert werden");
                process.Dispose();
                if (Completed != null)
                    Completed(this);
                
            }
            catch (Exception exc)
            {
                // Also reached when the process cannot be started.
                Console.WriteLine("!!! " + exc.Message + "\n" + exc.StackTrace);
                // An encoder that does not run fails the conversion as a failing encoder does.
                System.Windows.Forms.MessageBox.Show("Konvertierung fehlgeschlagen. Die ausgewählte Videodatei kann nicht konvertiert werden");
                if (Completed != null)
                    Completed(this);
            }

        }

        

        public void Stop()
        {
            
        }


        /// <summary>
        /// Holds nothing to release; the process is disposed in the worker.
        /// </summary>
        public void Dispose()
        {
            
        }

        public void Pause()
        {
            
        }
    }
}
