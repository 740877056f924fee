/*
 * Runs an external program and returns its combined output, throwing if it cannot start or exits
 * non-zero. Without a window, stdout and stderr are redirected and drained by two threads into one
 * shared writer. With a window, the shell launches it and only the exit code is checked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

public static class ExecuteShell
{
    public static string Execute(string procName, string arguments, string errorPrefix = null, bool showWindow = false)
    {
        Process process = new Process();
        process.StartInfo.FileName = procName;
        process.StartInfo.Arguments = arguments;
        process.StartInfo.UseShellExecute = showWindow;
        process.StartInfo.RedirectStandardOutput = !showWindow;
        process.StartInfo.RedirectStandardError = !showWindow;
        process.StartInfo.CreateNoWindow = !showWindow;

        StringWriter output = new StringWriter();
        try
        {
            if (!showWindow)
            {
                process.Start();
                // Each stream gets its own thread because reading one to the end while the other's
                // pipe buffer fills could stall the child. Both threads append whole lines under a
                // lock on the same writer, so stderr and stdout lines interleave in arrival order.
                Thread errorReader = new Thread(DumpStream(process.StandardError, output));
                Thread outputReader = new Thread(DumpStream(process.StandardOutput, output));
                errorReader.Name = "stderr reader";
                outputReader.Name = "stdout reader";
                errorReader.Start();
                outputReader.Start();
                process.WaitForExit();
                // Joining after WaitForExit makes sure the last buffered lines are in the writer
                // before it is read.
                outputReader.Join();
                errorReader.Join();
            }
            else
            {
                process.Start();
                process.WaitForExit();
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(string.Format("{0} threw exception. Details follow.", errorPrefix ?? procName));
            UnityEngine.Debug.LogError("Initial Exception\n" + e.Message);
            UnityEngine.Debug.LogError("Initial Call Stack\n" + e.StackTrace);
            if (e.InnerException != null)
            {
                UnityEngine.Debug.LogError("Inner Exception\n" + e.InnerException.Message);
                UnityEngine.Debug.LogError("Inner Call Stack\n" + e.InnerException.StackTrace);
            }
            // After logging, the original exception is rethrown, so callers still see the failure.
            throw;
        }

        string result = showWindow ? "See Console Window for details" : output.ToString();
        if (process.ExitCode != 0)
        {
            throw new Exception(string.Format("{0} failed with error: {1}\nOriginal call: {2} {3}",
                errorPrefix ?? procName, result + process.ExitCode, procName, arguments));
        }

        UnityEngine.Debug.Log(result);
        return result;
    }

    private static ThreadStart DumpStream(TextReader reader, TextWriter writer)
    {
        return () =>
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lock (writer)
                {
                    writer.WriteLine(line);
                }
            }
        };
    }
}
