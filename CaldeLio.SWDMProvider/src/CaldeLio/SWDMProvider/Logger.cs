/*
 * Formats log lines for the provider classes and passes them to an IWrappedLogger. Start and End
 * write debug markers, followed by a tab and the message when one is given. Each debug line is
 * prefixed with the name of the method that called into the logger, found by walking the current
 * stack. Error calls go straight to the wrapped logger.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace CaldeLio.SWDMProvider
{
    internal class Logger
    {
        private IWrappedLogger wrappedLogger;

        public Logger(IWrappedLogger wrappedLogger)
        {
            this.wrappedLogger = wrappedLogger;
        }

        public bool IsDebugEnabled => wrappedLogger.IsDebugEnabled;

        public void End (string message = "")
        {
            if (!String.IsNullOrEmpty(message))
            {
                Debug(" [End   <-]" + "\t" + message);
            }
            else
            {
                Debug(" [End   <-]");
            }
        }

        public void Start (string message = "")
        {
            if (!String.IsNullOrEmpty(message))
            {
                Debug(" [Start ->]" + "\t" + message);
            }
            else
            {
                Debug(" [Start ->]");                
            }
        }

        public void Error (Exception exception)
        {
            // Uses the exception's own message as the log message.
            wrappedLogger.Error(exception, exception.Message);
        }

        public void Error (string message, Exception exception)
        {
            wrappedLogger.Error(exception, message);
        }

        private void Debug(string message)
        {
            wrappedLogger.Debug(GetCallingFunction() + message);
        }

        private string GetCallingFunction ()
        {
            string lFullClassName = "";
            string lMethodName = "";
            try
            {
                StackTrace stackTrace = new StackTrace();
                int frameCount = stackTrace.FrameCount;
                MethodBase methodMy;
                // Frames are scanned from the innermost outward, skipping classes named Logger and
                // methods named CentralErrorHandler. When Application.GetSearchOption calls Start,
                // the frames for GetCallingFunction, Debug and Start all belong to Logger. The
                // loop therefore stops at GetSearchOption, and the line begins with
                // GetSearchOption() before the Start marker. If no frame qualifies, the outermost
                // frame's name is kept.
                for (int i = 0; i <= (frameCount - 1); i++)
                {
                    methodMy = stackTrace.GetFrame(i).GetMethod();
                    if ((methodMy != null) == true)
                    {
                        lFullClassName = methodMy.ReflectedType == null ? "" : methodMy.ReflectedType.Name;
                        lMethodName = methodMy.Name;
                        if (((lFullClassName != "Logger") && (lMethodName != "CentralErrorHandler")) == true)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A failure while reading the stack is logged, and the method continues with
                // whatever name was found, possibly an empty one.
                if (wrappedLogger.IsErrorEnabled)
                {
                    wrappedLogger.Error(exception);
                }
            }
            // Constructors appear as .ctor and are shown as New.
            if (lMethodName == ".ctor")
            {
                lMethodName = "New";
            }

            return lMethodName + "() ";
        }
    }
}
