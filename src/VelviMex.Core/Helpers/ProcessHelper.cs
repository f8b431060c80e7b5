/*
 * Starts an external program or document through the shell. Failure is reported as a false return,
 * with the exception text in err.
 */
using System;
using System.Diagnostics;
using Process = System.Diagnostics.Process;

namespace VelviMex.Core.Helpers
{
    public class ProcessHelper
    {
        public static bool RunCMD(string sCMDFile, string sArguments, string workingDir, bool async, out string err)
        {
            using var process = new Process();

            err = "";
            try
            {
                process.StartInfo.FileName = sCMDFile;
                process.StartInfo.Arguments = sArguments;
                // An empty workingDir leaves the process's default working directory in place.
                if (workingDir != "")
                    process.StartInfo.WorkingDirectory = workingDir;
                process.StartInfo.UseShellExecute = true;
                process.Start();
                // With async true, the method returns as soon as the process starts. A true result
                // means only that Start succeeded, not that the program ran successfully.
                if (!async)
                    process.WaitForExit();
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
