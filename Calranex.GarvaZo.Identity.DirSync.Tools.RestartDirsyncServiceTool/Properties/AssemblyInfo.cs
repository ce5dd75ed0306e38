// log4net reads its settings from this program's .config file (RestartDirsyncServiceTool.exe.config).
[assembly: log4net.Config.XmlConfigurator]
