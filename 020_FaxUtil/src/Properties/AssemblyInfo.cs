// log4net reads its settings from FaxUtil.exe.config when the first logger is made.
[assembly: log4net.Config.XmlConfigurator(Watch = true)]
