/*
 * Runs the configured tool as a child process so that it writes an mzXML file into the temp
 * folder. Both paths are quoted so that spaces, quotes and backslashes survive the usual Windows
 * argument splitting.
 */
using System.Text;
using System.Diagnostics;

namespace Jp.Go.Renlemex.Glyfin.Control
{
    class ReAdWConverter : MzXMLConverter
    {
        /// <summary>
        /// ReAdWを実行し, MzXMLファイルを作成しそのパスを取得する.
        /// </summary>
        /// <returns>MzXMLファイル</returns>
        internal override string execute(string rawDataPath)
        {
            string mzXMLFilePath    = createMzXMLFile(rawDataPath);
            string worker           = ToolPath;
            // Produces arguments such as --mzXML "in.RAW" "out.mzXML", where the output path comes
            // from createMzXMLFile.
            string argument         = "--mzXML " + QuoteArgument(rawDataPath) + " " + QuoteArgument(mzXMLFilePath); 

            ProcessStartInfo info   = new ProcessStartInfo();
            info.FileName           = worker;
            info.CreateNoWindow     = true;
            // CreateNoWindow only takes effect with UseShellExecute false, so together they keep
            // the tool's console hidden and pass Arguments straight to the executable.
            info.UseShellExecute    = false;
            info.Arguments          = argument;

            using (Process process  = Process.Start(info))
            {
                // Blocks until the tool finishes. A non-zero exit code becomes an exception, so a
                // path is returned only after a successful run.
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new System.Exception(worker + " exited with code " + process.ExitCode);
                }
            }
            
            return mzXMLFilePath;
        }

        /// <summary>
        /// コマンドライン引数として1つの値を引用符で囲む.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            if (value == null)
            {
                value = "";
            }

            StringBuilder quoted = new StringBuilder("\"");
            // Backslashes are counted and written only once the next character is known. Before a
            // quote they are doubled plus one to escape it, before other characters they stay as
            // they are, and trailing ones are doubled so the closing quote stays unescaped. For
            // example a\"b becomes "a\\\"b", dir\ becomes "dir\\", and null gives "".
            int backslashes = 0;

            foreach (char ch in value)
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                if (ch == '"')
                {
                    quoted.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    quoted.Append('\\', backslashes);
                }
                backslashes = 0;
                quoted.Append(ch);
            }

            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');

            return quoted.ToString();
        }
    }
}
