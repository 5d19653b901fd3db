using System;
using System.Text;
using System.IO;

namespace IxroTra {
    public class Logger {
        /// <summary>
        /// Appends one line to a file named for the current day under the VELLADOR folder in the
        /// application base directory. The folder is not created here, so if it is missing the
        /// write throws. Nothing locks the file, so two concurrent writers may collide.
        /// </summary>
        public static void Log(String content) {
            String logpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VELLADOR/simulator" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            // Timestamp example: 20240105 14:03:09. It is read from the clock separately from the
            // file name, so a call made at midnight can put a new day's time in the previous day's
            // file.
            String logcont = String.Format("[{0}]{1}", DateTime.Now.ToString("yyyyMMdd HH:mm:ss"), content);
            using (var writer = new StreamWriter(logpath, true, Encoding.UTF8)) {
                writer.WriteLine(logcont);
            }
        }
    }
}
