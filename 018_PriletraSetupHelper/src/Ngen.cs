/*
 * Runs the Native Image Generator on each .exe file directly inside a directory, with either
 * "install" or "uninstall" plus optional extra arguments. Each file gets its own hidden ngen.exe
 * process, started and waited for before the next one. When no runtime directory is given,
 * ngen.exe is taken from the directory of the running runtime.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace Priletra.Setup.Helper;

    public static class Ngen
    {
        public static void Install(string directory, string additionalArguments, string dotNetPath)
        {
            // EndsWith here is case-sensitive, so names ending in ".EXE" are skipped;
            // subdirectories are not searched.
            var files = Directory.GetFiles(directory).Where(x => x.EndsWith(".exe")).ToArray();

            foreach (var file in files)
            {
                ExecuteAction("install \"" + file + "\"", additionalArguments, dotNetPath);
            }
        }

        public static void Uninstall(string directory, string additionalArguments, string dotNetPath)
        {
            var files = Directory.GetFiles(directory).Where(x => x.EndsWith(".exe")).ToArray();


            foreach (var file in files)
            {
                ExecuteAction("uninstall \"" + file + "\"", additionalArguments, dotNetPath);
            }
        }

        public static void ExecuteAction(string Action, string Arguments, string dotNetPath)
        {
            if (dotNetPath == null)
            {
                // Only null triggers this fallback; an empty string is passed on, and Path.Combine
                // then yields just "ngen.exe".
                dotNetPath = RuntimeEnvironment.GetRuntimeDirectory();
            }

            var myProcess = CreateNgenProcess(dotNetPath);

            myProcess.StartInfo.Arguments = Action;

            if (!string.IsNullOrEmpty(Arguments))
            {
                myProcess.StartInfo.Arguments += " " + Arguments;
            }

            myProcess.Start();

            // Blocks the caller until ngen exits, so files are processed strictly one after
            // another.
            myProcess.WaitForExit();
        }

        private static Process CreateNgenProcess(string dotNetPath)
        {
            var myProcess = new Process();

            myProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            myProcess.StartInfo.FileName = Path.Combine(dotNetPath, "ngen.exe");

            return myProcess;
        }

    }
