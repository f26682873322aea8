using System;
using System.Diagnostics;
using System.IO;


namespace QTcompile
{
    class QtProjectBuilder
    {
        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("qmake -project");
            // qmake with -project writes a project file for the current directory, and WaitForExit
            // makes each tool finish before the next step reads its output.
            Process aProcess = Process.Start("qmake", "-project");
            aProcess.WaitForExit();
            Console.WriteLine("qmake");
            aProcess = Process.Start("qmake");
            aProcess.WaitForExit();
            
            String buffer = "";
            Console.WriteLine("Reading pro.txt");
            // Lines are rejoined with CRLF, so the copy has CRLF endings whatever pro.txt used; a
            // missing file throws and stops the run.
            using (StreamReader sr = new StreamReader("pro.txt"))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    buffer = buffer + line + "\r\n";
                }
            }

            Console.WriteLine("Writing QTvvis.pro");
            // Append mode adds the pro.txt text to the end of Qtvvis.pro, so each run adds another
            // copy.
            using (StreamWriter sw = new StreamWriter("Qtvvis.pro", true))
            {
                sw.Write(buffer);
            }
            Console.WriteLine("qmake");
            // qmake runs again so the makefiles are regenerated with the appended settings.
            aProcess = Process.Start("qmake");
            aProcess.WaitForExit();
           
            
            Console.WriteLine("Reading Makefile.Release");
            buffer = "";
            using (StreamReader sr = new StreamReader("Makefile.Release"))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    buffer = buffer + line +"\r\n";
                }
            }

            Console.WriteLine("Writing Makefile.Release");
            // Every occurrence gains -ltiff right after it, e.g. "-lQtCore4 -lQtGui4" becomes
            // "-lQtCore4 -ltiff -lQtGui4"; with no match the text stays unchanged.
            buffer=buffer.Replace("-lQtCore4","-lQtCore4 -ltiff");
            using (StreamWriter sw = new StreamWriter("Makefile.Release", false))
            {
                sw.Write(buffer);
            }
            Console.WriteLine("make");
            aProcess = Process.Start("make");
            aProcess.WaitForExit();

            Console.WriteLine("all done ...");
        }
    }
}
