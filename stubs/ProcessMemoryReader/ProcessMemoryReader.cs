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

        private FileStream mem;

        /// <summary>
        /// Opens the memory file of ReadProcess, the handle every read uses until CloseHandle. Like
        /// the Windows call, a process that has gone gives no handle instead of an exception.
        /// </summary>
        public void OpenProcess()
        {
            try
            {
                mem = new FileStream("/proc/" + ReadProcess.Id + "/mem", FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            }
            catch (Exception)
            {
                mem = null;
            }
        }

        /// <summary>
        /// Closes the handle that OpenProcess opened.
        /// </summary>
        public void CloseHandle()
        {
            if (mem != null)
                mem.Close();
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
                mem.Seek(MemoryAddress.ToInt64(), SeekOrigin.Begin);
                int n;
                while (bytesRead < buffer.Length && (n = mem.Read(buffer, bytesRead, buffer.Length - bytesRead)) > 0)
                    bytesRead += n;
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
