/*
 * Console host that reads the interval in minutes, archive folder, in folder, connection string
 * and select query from app config. It configures and starts a Proc on a worker thread, then stops
 * it once a line is entered. The two threads share only the stop event.
 */
using log4net;
using System;
using System.Configuration;
using System.Threading;

namespace FaxUtil
{
    class Program
    {
        static string interval = string.Empty;
        static string archivePath = string.Empty;
        static string connString = string.Empty;
        static string inPath = string.Empty;
        static string query = string.Empty;
        static readonly ManualResetEvent stopEvent = new ManualResetEvent(false);

        static void Main(string[] args)
        {
            Console.WriteLine("Starting...");
            Thread procThread = new Thread(StartProc);
            procThread.Start();
            // This blocks the main thread until Enter is pressed.
            Console.ReadLine();
            stopEvent.Set();
        }

        static void StartProc()
        {
            LoadConfigurations();
            // The interval setting must be integer text, or Convert throws and the worker ends
            // before any pass runs.
            Proc p = new Proc(Convert.ToInt32(interval));
            p.ConnectString = connString;
            p.FaxPath = archivePath;
            p.InPath = inPath;
            p.SelectQuery = query;
            p.Start();
            Console.WriteLine("....");
            // Stop runs once the main thread's ReadLine returns, halting the timer.
            stopEvent.WaitOne();
            p.Stop();
        }
        static void LoadConfigurations()
        {
            Console.WriteLine("loading configuration...");
            // Each AppSettings key must exist, because a missing key returns null and ToString
            // then throws on the worker thread.
            interval = ConfigurationManager.AppSettings["interval"].ToString();
            archivePath = ConfigurationManager.AppSettings["archive"].ToString();
            inPath = ConfigurationManager.AppSettings["inFolder"].ToString();
            connString = ConfigurationManager.ConnectionStrings["WelsaRixConnect"].ConnectionString;
            query = ConfigurationManager.AppSettings["selectQry"].ToString();
        }
    }
}
