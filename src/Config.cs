using System;

namespace RapidSharePlus
{
    /// <summary>
    /// The settings frmConfig shows and saves to RSPlus.conf through XmlSerializer. The defaults are
    /// the values InitializeComponent gives the controls, so the dialog opens with no file.
    /// </summary>
    public class Config
    {
        public bool AEFiles;
        public decimal AENFiles = 1;
        public string AEFilesEXE = "calc.exe";
        public bool AEMB;
        public decimal AENMB = 1;
        public string AEMBEXE = "calc.exe";
        public bool AERetry;
        public decimal AENRetry = 1;
        public string AERetryEXE = "calc.exe";
        public bool AEQueue;
        public string AEQueueEXE = "calc.exe";
        public bool BALERR;
        public bool BALLFileEnd;
        public bool BALLQueueEnd;
        public bool DownloadInterupt;
        public DateTime DownloadStart = DateTime.Now;
        public DateTime DownloadStop = DateTime.Now;
        public bool SchedulerStart;
        public bool SchedulerStop;
        public bool StartDown;
        public bool StartMinimized;
        public decimal TryAgain = 60;
        public bool MiniToTray;
        public bool Log;
        public bool ExDown;
        public string ExDownEXE = "calc.exe";
        public string ExDownArg = "%url%";
    }
}
