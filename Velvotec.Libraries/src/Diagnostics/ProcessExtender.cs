/*
 * Extension methods that read a process's executable from the file name stored in its StartInfo
 * and force-end it by image name; FileName and ForceKill both reach that name through File, and
 * each method first rejects a missing process argument.
 */
using System.Diagnostics;
using Velvotec.Assertions;
using Velvotec.Libraries.IO;
using Velvotec.Libraries.Runtimes;

namespace Velvotec.Libraries.Diagnostics {

    /**
     * Processの拡張メソッド.
     */
    public static class ProcessExtender {

        /**
         * プロセスを強制終了.
         * @param aProcess プロセス
         */
        public static void ForceKill(this Process aProcess) {
            Expects.ForArgument.That(aProcess, "aProcess").InstanceIsCreated();

            // taskkill /im matches by image name, so every running process with this executable's
            // name is ended; /t also ends their child processes and /f forces termination.
            ProcessUtility.ExecuteCommand("taskkill.exe", "/im \"" + aProcess.File().Name + "\" /t /f");
        }

        /**
         * 実行ファイルのパス.
         * @param aProcess プロセス
         * @return パス
         */
        public static string FullName(this Process aProcess) {
            Expects.ForArgument.That(aProcess, "aProcess").InstanceIsCreated();

            return aProcess.StartInfo.FileName;
        }

        /**
         * 実行ファイル.
         * @param aProcess プロセス
         * @return 実行ファイル 
         */
        public static File File(this Process aProcess) {
            Expects.ForArgument.That(aProcess, "aProcess").InstanceIsCreated();

            // Wraps the StartInfo path, so the result depends on StartInfo.FileName having been
            // set.
            return new File(aProcess.StartInfo.FileName);
        }

        /**
         * 実行ファイルの名前.
         * @param aProcess プロセス
         * @return 実行ファイルの名前
         */
        public static string FileName(this Process aProcess) {
            Expects.ForArgument.That(aProcess, "aProcess").InstanceIsCreated();

            return File(aProcess).Name;
        }
    }
}
