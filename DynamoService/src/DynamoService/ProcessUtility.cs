/*
 * Starts a command line under another Windows account through Win32 interop and returns the new
 * process id. LaunchProcessAsUser logs the account on, loads its profile, builds that account's
 * environment block and then creates the process with the resulting token. Each step throws with
 * the last Win32 error code when it fails. A finally block frees the environment block and the
 * process, thread and token handles, so the caller keeps only the id.
 * CleanupImpersonatedLoginAndProfile separately unloads a profile handle and closes a token.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Autodesk.IpcServiceFramework.Client;
using Autodesk.IpcServiceFramework.Client.NamedPipe;
using Microsoft.Extensions.DependencyInjection;

namespace DynamoService
{
    public class ProcessUtility
    {
        [Flags]
        private enum LogonType
        {
            LOGON32_LOGON_INTERACTIVE = 2,
            LOGON32_LOGON_NETWORK = 3,
            LOGON32_LOGON_BATCH = 4,
            LOGON32_LOGON_SERVICE = 5,
            LOGON32_LOGON_UNLOCK = 7,
            LOGON32_LOGON_NETWORK_CLEARTEXT = 8,
            LOGON32_LOGON_NEW_CREDENTIALS = 9
        }

        [Flags]
        private enum LogonProvider
        {
            LOGON32_PROVIDER_DEFAULT = 0,
            LOGON32_PROVIDER_WINNT35 = 1,
            LOGON32_PROVIDER_WINNT40 = 2,
            LOGON32_PROVIDER_WINNT50 = 3
        }

        private const uint INFINITE = 0xFFFFFFFF;
        private const uint WAIT_FAILED = 0xFFFFFFFF;

        private const uint CREATE_UNICODE_ENVIRONMENT = 0x00000400;

        /// <summary>
        /// Native entry point, taking the user name before the domain; callers go through the
        /// private wrapper further down, which takes the domain first.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool LogonUser(String lpszUserName, String lpszDomain, String lpszPassword,
            LogonType dwLogonType, LogonProvider dwLogonProvider, out IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool CreateProcessAsUser(IntPtr hToken, String lpApplicationName, String lpCommandLine,
            IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, bool bInheritHandles, uint dwCreationFlags,
            IntPtr lpEnvironment,
            String lpCurrentDirectory, ref STARTUPINFO lpStartupInfo, out PROCESS_INFORMATION lpProcessInformation);

        [StructLayout(LayoutKind.Sequential)]
        private struct PROCESS_INFORMATION
        {
            public IntPtr hProcess;
            public IntPtr hThread;
            public int dwProcessId;
            public int dwThreadId;
        }

        /// <summary>
        /// Mirrors the Win32 startup structure field by field; sequential layout keeps the order
        /// the native call reads, and cb must hold the marshalled size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct STARTUPINFO
        {
            public int cb;
            public String lpReserved;
            public String lpDesktop;
            public String lpTitle;
            public int dwX;
            public int dwY;
            public int dwXSize;
            public int dwYSize;
            public int dwXCountChars;
            public int dwYCountChars;
            public int dwFillAttribute;
            public int dwFlags;
            public short wShowWindow;
            public short cbReserved2;
            public IntPtr lpReserved2;
            public IntPtr hStdInput;
            public IntPtr hStdOutput;
            public IntPtr hStdError;
        }

        [DllImport("userenv.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool LoadUserProfile(IntPtr hToken, ref PROFILE_INFO lpProfileInfo);

        [DllImport("userenv.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool UnloadUserProfile(IntPtr hToken, IntPtr hProfile);

        /// <summary>
        /// Mirrors the Win32 profile structure; LoadUserProfile writes the loaded profile's handle
        /// into hProfile.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct PROFILE_INFO
        {
            public int dwSize;
            public int dwFlags;
            public string lpUserName;
            public string lpProfilePath;

            public string lpDefaultPath;
            // Pointer to network server name  
            public string lpServerName;
            // Pointer to policy path  
            public string lpPolicyPath;
            // Handle to current user ntuser.dat key  
            public IntPtr hProfile;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        [DllImport("userenv.dll", SetLastError = true)]
        private static extern bool CreateEnvironmentBlock(out IntPtr lpEnvironment, IntPtr hToken, bool bInherit);

        [DllImport("userenv.dll", SetLastError = true)]
        private static extern bool DestroyEnvironmentBlock(IntPtr lpEnvironment);

        /// <summary>
        /// The started process is not waited on, and its handles are closed before this returns. It
        /// runs in the launcher's current directory but with the account's own environment
        /// variables.
        /// </summary>
        public static int LaunchProcessAsUser(string command, string domain, string userName, string password)
        {
            var pInfo = new PROCESS_INFORMATION();
            var sInfo = new STARTUPINFO();
            var success = false;
            var environmentPointer = IntPtr.Zero;
            IntPtr tokenHandle = IntPtr.Zero;
            try
            {
                // Attempt to launch as interactive
                success = LogonUser(domain, userName, password, LogonType.LOGON32_LOGON_INTERACTIVE,
                    out tokenHandle);
                // Only Win32 error 1385 from the interactive logon leads to a batch logon attempt;
                // any other error, or a failed retry, reaches the throw below.
                if (!success)
                {
                    // Login may happen in a scheduled task or other non-interactive context.
                    if (Marshal.GetLastWin32Error() == 1385)
                    {
                        // Failed to login as interactive user. Login as batch instead
                        success = LogonUser(domain, userName, password, LogonType.LOGON32_LOGON_BATCH,
                            out tokenHandle);
                    }

                    if (!success)
                    {
                        throw new Exception("Logon error #" + Marshal.GetLastWin32Error());
                    }
                }

                var profileInfo = new PROFILE_INFO();
                // Win32 reads dwSize to check the structure before filling it in.
                profileInfo.dwSize = Marshal.SizeOf(profileInfo);
                profileInfo.lpUserName = userName;
                profileInfo.dwFlags = 1;

                success = LoadUserProfile(tokenHandle, ref profileInfo);
                if (!success)
                {
                    throw new Exception("LoadUserProfile error #" + Marshal.GetLastWin32Error());
                }

                // Passing false builds the block from the account's token alone, without merging
                // in this process's variables.
                success = CreateEnvironmentBlock(out environmentPointer, tokenHandle, false);
                if (!success)
                {
                    throw new Exception("CreateEnvironmentBlock error #" + Marshal.GetLastWin32Error());
                }

                sInfo.cb = Marshal.SizeOf(sInfo);
                // Places the new process on the default desktop of the interactive window station.
                sInfo.lpDesktop = "WinSta0\\Default";

                var workingDirectory = Directory.GetCurrentDirectory();
                // With no application name, the executable is taken from the first token of
                // command. CREATE_UNICODE_ENVIRONMENT matches the Unicode block that
                // CreateEnvironmentBlock produces, and false stops this process's handles from
                // being inherited.
                success = CreateProcessAsUser(tokenHandle, null, command,
                    IntPtr.Zero, IntPtr.Zero, false, CREATE_UNICODE_ENVIRONMENT, environmentPointer,
                    workingDirectory, ref sInfo, out pInfo);
                if (!success)
                {
                    throw new Exception("CreateProcessAsUser error #" + Marshal.GetLastWin32Error());
                }
                return pInfo.dwProcessId;
            }
            finally
            {
                // Runs on success and after every throw; any handle or block not yet obtained is
                // still IntPtr.Zero here.
                DestroyEnvironmentBlock(environmentPointer);
                CloseHandle(pInfo.hThread);
                CloseHandle(pInfo.hProcess);
                CloseHandle(tokenHandle);
            }
        }

        /// <summary>
        /// Fixes the provider to the default and passes domain and user name on in the native
        /// parameter order.
        /// </summary>
        private static bool LogonUser(string domain, string userName, string password, LogonType logonType,
            out IntPtr hToken)
        {
            return LogonUser(userName, domain, password, logonType, LogonProvider.LOGON32_PROVIDER_DEFAULT, out hToken);
        }

        /// <summary>
        /// Releases a token together with an optional loaded profile handle; a zero profile handle
        /// skips the unload.
        /// </summary>
        public static void CleanupImpersonatedLoginAndProfile(IntPtr hToken, IntPtr hUserProfile)
        {
            try
            {
                if (hUserProfile != IntPtr.Zero && !UnloadUserProfile(hToken, hUserProfile))
                {
                    throw new Exception("UnloadUserProfile error #" + Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // Because this is in finally, the token is closed even when the unload throws.
                CloseHandle(hToken);
            }
        }
    }
}
