/*
 * Creates log4net-backed loggers for LogManager. Each Create call reloads log4net.config from the
 * directory of the executing assembly. It then looks up a logger named after the type's full name
 * in the calling assembly's repository, maps it to a LogImpl through the shared wrapper map, and
 * wraps that in a Log4netWrapper.
 */
using System;
using System.IO;
using System.Reflection;
using log4net;
using log4net.Config;
using log4net.Core;

namespace CaldeLio.SWDMProvider
{
    internal class DefaultLoggerFactory : IWrappLoggerFactory
    {
        private static readonly WrapperMap sWrapperMap = new WrapperMap(WrapperCreationHandler);
        public IWrappedLogger Create(Type type)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            var codebase = assembly.Location;
            var directory = Path.GetDirectoryName(codebase);
            FileInfo fileInfo = new FileInfo(Path.Combine(directory, "log4net.config"));
            XmlConfigurator.Configure(fileInfo);
            Assembly assemblyIn = System.Reflection.Assembly.GetCallingAssembly();
            string typeName = type.FullName;

            return new Log4netWrapper((LogImpl)sWrapperMap.GetWrapper(LoggerManager.GetLogger(assemblyIn, typeName)));
        }

        private static ILoggerWrapper WrapperCreationHandler(ILogger logger)
        {
            return new LogImpl(logger);
        }
    }
}
