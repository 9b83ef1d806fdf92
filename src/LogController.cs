/*
 * Appends error and exception log entries to one text file per day, named yyyyMMdd.txt under
 * Application.dataPath/Log/. WriteToLog's parameters match Unity's log callback.
 */
using UnityEngine;
using System;
using System.IO;

public static class LogController
{
    public static void WriteToLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error ||  type == LogType.Exception)
        {
            string date = System.DateTime.Now.ToString("yyyyMMdd");
            string dir = Application.dataPath + "/Log/";
            string extName = ".txt";
            try
            {
                WriteToTxtFile(dir, date, extName, condition, stackTrace);
            }
            catch (System.Exception e)
            {
                // If writing fails, the write is tried again with the exception text in place of
                // the stack trace; a second failure propagates to the caller.
                WriteToTxtFile(dir, date, extName, condition, e.ToString());
            }
        }
    }
    static void WriteToTxtFile(string dir, string name, string extName, string condition, string stackTrace)
    {
        string filePath = dir + name + extName;

        if (!Directory.Exists(dir))
        {
            Directory.CreateDirectory(dir);
        }
        if (!File.Exists(filePath))
        {
            // File.Create returns an open stream, which must be closed before AppendText opens the
            // file again.
            File.Create(filePath).Close();
        }

        StreamWriter writer = File.AppendText(filePath);

        string entry = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine + condition + Environment.NewLine + stackTrace + Environment.NewLine + Environment.NewLine;
        writer.Write(entry);
        writer.Flush();
        writer.Close();
    }
}
