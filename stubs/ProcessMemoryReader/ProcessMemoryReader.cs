// Stand-in for the Windows process-memory library the bot was built against: it reads another
// process's memory through /proc/<pid>/mem, with only the members the bot calls.
using System;
using System.Diagnostics;
using System.IO;

namespace ProcessMemoryReaderLib
{
    public class ProcessMemoryReader
    {
        /// <summary>
        /// The process whose memory is read.
        /// </summary>
        public Process ReadProcess;

        private string memPath;

        /// <summary>
        /// Remembers the memory file of ReadProcess; each read opens it anew.
        /// </summary>
        public void OpenProcess()
        {
            memPath = "/proc/" + ReadProcess.Id + "/mem";
        }

        /// <summary>
        /// Reads bytesToRead bytes at MemoryAddress. Like the Windows call, a failed read gives
        /// a zeroed buffer and bytesRead 0 instead of an exception.
        /// </summary>
        public byte[] ReadProcessMemory(IntPtr MemoryAddress, uint bytesToRead, out int bytesRead)
        {
            byte[] buffer = new byte[bytesToRead];
            bytesRead = 0;
            try
            {
                using (FileStream mem = new FileStream(memPath, FileMode.Open, FileAccess.Read))
                {
                    mem.Seek(MemoryAddress.ToInt64(), SeekOrigin.Begin);
                    int n;
                    while (bytesRead < buffer.Length && (n = mem.Read(buffer, bytesRead, buffer.Length - bytesRead)) > 0)
                        bytesRead += n;
                }
            }
            catch (Exception)
            {
                Array.Clear(buffer, 0, buffer.Length);
                bytesRead = 0;
            }
            return buffer;
        }
    }
}
