// Stand-in for WrapDLL, the native wrapper that connects to other Windows machines, pushes the
// toolkit's collector programs to them, runs them there and copies their results back. Commanding
// other machines is not rebuilt here: this stand-in works through the file system on the paths it
// is handed (local paths, or UNC paths such as \\machine\ADMIN$\...), runs a program only on the
// local machine, and returns 0 where it did what was asked and a nonzero code where it did not.
// WrapWinAPIs is a local Win32 call and does its work for real.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace WrapDLL
{
    /// <summary>
    /// The folder a machine's pushed programs run from: %SYSTEMROOT%\TEMP, reached through the
    /// machine's admin share unless it is this machine.
    /// </summary>
    internal static class RemoteFolder
    {
        public static bool IsLocal(string machine)
        {
            return string.Equals(machine, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(machine, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)
                || string.Equals(machine, "localhost", StringComparison.OrdinalIgnoreCase)
                || machine == "." || machine == "127.0.0.1";
        }

        public static string Of(string machine)
        {
            return IsLocal(machine) ? Environment.GetEnvironmentVariable("SYSTEMROOT") + @"\TEMP"
                                    : @"\\" + machine + @"\ADMIN$\TEMP";
        }

        /// <summary>A rooted path as it is; a relative one under the machine's folder.</summary>
        public static string Resolve(string machine, string path)
        {
            return Path.IsPathRooted(path) ? path : Path.Combine(Of(machine), path);
        }
    }

    public class WrapRemoteMachine
    {
        private readonly string m_machine;

        public WrapRemoteMachine(string machine, string user, string password, string logInfo)
        {
            m_machine = machine;
        }

        /// <summary>0 when the machine's folder can be reached, 1 otherwise.</summary>
        public long WrapConnect()
        {
            return Directory.Exists(RemoteFolder.Of(m_machine)) ? 0L : 1L;
        }

        public long WrapDisconnect()
        {
            return 0L;
        }

        public long WrapCleanup()
        {
            return 0L;
        }
    }

    public class WrapRemotePushAndExecute : IDisposable
    {
        private readonly string m_machine;
        private readonly string m_program;
        private readonly string m_arguments;

        /// <summary>
        /// program: a file name in the executable's folder, or a full path; arguments are given to it
        /// when it runs.
        /// </summary>
        public WrapRemotePushAndExecute(string machine, string program, string arguments, string logInfo)
        {
            m_machine = machine;
            m_program = program;
            m_arguments = arguments;
        }

        private string PushedPath
        {
            get { return Path.Combine(RemoteFolder.Of(m_machine), Path.GetFileName(m_program)); }
        }

        /// <summary>Copies the program into the machine's folder.</summary>
        public long WrapPushExecutableFile()
        {
            try
            {
                string source = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, m_program));
                if (!string.Equals(source, Path.GetFullPath(PushedPath), StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(source, PushedPath, true);
                }
                return 0L;
            }
            catch (Exception)
            {
                return 1L;
            }
        }

        /// <summary>
        /// Pushes the program and runs it with its arguments and logInfo; only this machine runs
        /// programs. With waitForExit, the program's exit code is returned.
        /// </summary>
        public long WrapPushAndExecute(string logInfo, bool waitForExit)
        {
            if (!RemoteFolder.IsLocal(m_machine) || WrapPushExecutableFile() != 0)
            {
                return 1L;
            }
            try
            {
                var start = new ProcessStartInfo(PushedPath, (m_arguments + " " + logInfo).Trim())
                {
                    UseShellExecute = false,
                    WorkingDirectory = RemoteFolder.Of(m_machine)
                };
                using (Process process = Process.Start(start))
                {
                    if (!waitForExit)
                    {
                        return 0L;
                    }
                    process.WaitForExit();
                    return process.ExitCode;
                }
            }
            catch (Exception)
            {
                return 1L;
            }
        }

        /// <summary>Copies a file (relative to the machine's folder, or a full path) into localDir.</summary>
        public long WrapGetRemoteFile(string fileName, string localDir)
        {
            try
            {
                Directory.CreateDirectory(localDir);
                File.Copy(RemoteFolder.Resolve(m_machine, fileName), Path.Combine(localDir, Path.GetFileName(fileName)), true);
                return 0L;
            }
            catch (Exception)
            {
                return 1L;
            }
        }

        /// <summary>Copies the folder remoteDir, under its own name, into localDir.</summary>
        public long WrapGetRemoteDir(string remoteDir, string localDir)
        {
            try
            {
                var source = new DirectoryInfo(RemoteFolder.Resolve(m_machine, remoteDir));
                CopyDirectory(source, Path.Combine(localDir, source.Name));
                return 0L;
            }
            catch (Exception)
            {
                return 1L;
            }
        }

        private static void CopyDirectory(DirectoryInfo source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(target, file.Name), true);
            }
            foreach (DirectoryInfo dir in source.GetDirectories())
            {
                CopyDirectory(dir, Path.Combine(target, dir.Name));
            }
        }

        public long WrapDeleteResultFile(string fileName)
        {
            try
            {
                string path = RemoteFolder.Resolve(m_machine, fileName);
                if (!File.Exists(path))
                {
                    return 1L;
                }
                File.Delete(path);
                return 0L;
            }
            catch (Exception)
            {
                return 1L;
            }
        }

        public long WrapDeleteResultDirectory(string dir, bool recursive)
        {
            try
            {
                Directory.Delete(RemoteFolder.Resolve(m_machine, dir), recursive);
                return 0L;
            }
            catch (Exception)
            {
                return 1L;
            }
        }

        /// <summary>Removes the pushed program from the machine's folder.</summary>
        public long WrapCleanup()
        {
            return WrapCleanup(true);
        }

        /// <summary>With deletePushedFile false, the pushed file stays for the program that reads it.</summary>
        public long WrapCleanup(bool deletePushedFile)
        {
            if (deletePushedFile && File.Exists(PushedPath)
                && !string.Equals(Path.GetFullPath(m_program), Path.GetFullPath(PushedPath), StringComparison.OrdinalIgnoreCase))
            {
                return WrapDeleteResultFile(PushedPath);
            }
            return 0L;
        }

        public void Dispose()
        {
        }
    }

    public class WrapWinAPIs
    {
        /// <summary>Lets the wizard's WMI calls open and end the collector processes.</summary>
        private const string PRIVILEGE_NAME = "SeDebugPrivilege";
        private const uint TOKEN_ADJUST_PRIVILEGES = 0x0020, TOKEN_QUERY = 0x0008, SE_PRIVILEGE_ENABLED = 0x0002;

        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        private struct TOKEN_PRIVILEGES
        {
            public uint PrivilegeCount;
            public long Luid;
            public uint Attributes;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupPrivilegeValue(string systemName, string name, out long luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges,
            ref TOKEN_PRIVILEGES newState, uint bufferLength, IntPtr previousState, IntPtr returnLength);

        [DllImport("kernel32.dll")]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Enables PRIVILEGE_NAME in the current process's token: 0 when it was enabled, else the
        /// Win32 error code (ERROR_NOT_ALL_ASSIGNED when the token does not hold the privilege).
        /// </summary>
        public uint WrapAlterCurrentThreadPrivilege()
        {
            IntPtr token;
            if (!OpenProcessToken(Process.GetCurrentProcess().Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token))
            {
                return (uint)Marshal.GetLastWin32Error();
            }
            try
            {
                var privileges = new TOKEN_PRIVILEGES { PrivilegeCount = 1, Attributes = SE_PRIVILEGE_ENABLED };
                if (LookupPrivilegeValue(null, PRIVILEGE_NAME, out privileges.Luid))
                {
                    // It sets the last error whether it fails or not: ERROR_SUCCESS, or
                    // ERROR_NOT_ALL_ASSIGNED when the privilege was not enabled.
                    AdjustTokenPrivileges(token, false, ref privileges, 0, IntPtr.Zero, IntPtr.Zero);
                }
                return (uint)Marshal.GetLastWin32Error();
            }
            finally
            {
                CloseHandle(token);
            }
        }
    }
}
