/*
 * Waits ten seconds, unpacks the update zip over the program folder, starts the user interface,
 * then deletes the update files and exits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

internal class Program
{
    private static async Task Main(string[] args)
    {
        await Task.Delay(10000);
        // The zip path resolves against the working directory, but files go to the executable's
        // folder, overwriting any existing ones.
        ZipFile.ExtractToDirectory(Path.Combine("Updating", "webservice.zip"), AppDomain.CurrentDomain.BaseDirectory, true);
        Process.Start("VelviMex.UserInterface.exe");
        GC.Collect();
        GC.WaitForPendingFinalizers();
        File.Delete(Path.Combine("Updating", "webservice.zip"));
        File.Delete(Path.Combine("Updating", "update"));
        Environment.Exit(0);
    }
}
