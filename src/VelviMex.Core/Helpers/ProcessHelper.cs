using System;
using System.Diagnostics;
using Process = System.Diagnostics.Process;

namespace VelviMex.Core.Helpers
{
    public class ProcessHelper
    {
        public static bool RunCMD(string sCMDFile, string sArguments, string workingDir, bool async, out string err)
        {
            using var s_Process = new Process();

            err = "";
            try
            {
                s_Process.StartInfo.FileName = sCMDFile;
                s_Process.StartInfo.Arguments = sArguments;
                if (workingDir != "")
                    s_Process.StartInfo.WorkingDirectory = workingDir;
                s_Process.StartInfo.UseShellExecute = true;
                s_Process.Start();
                if (!async)
                    s_Process.WaitForExit();
                return true;
            }
            catch (Exception ex)
            {
                err = ex.ToString();
            }
            return false;
        }
    }
}
