// Stand-in for WSE 3's Microsoft.Web.Services3.WebServicesClientProtocol: a SOAP client protocol whose
// calls are routed in-process, by method name, to the service class of the same name (the proxy's
// class name less "Wse") of the document server stand-in; the proxy's data types and the server's
// are matched by type and member names.
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Web.Services.Protocols;
using System.Reflection;
using Autodesk.Connectivity.WebServices;

namespace Microsoft.Web.Services3
{
    public partial class WebServicesClientProtocol : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private static readonly FieldInfo s_configSystemField =
            typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
        private static readonly object s_programConfigSystem = s_configSystemField == null ? null : s_configSystemField.GetValue(null);

        /// <summary>
        /// Under Mono, the SOAP client starts System.Web's runtime, which puts the web configuration
        /// in place of the program's (its app settings then read as empty); the program's
        /// configuration is put back after each call.
        /// </summary>
        private static void KeepProgramConfiguration()
        {
            if (s_programConfigSystem != null && s_configSystemField.GetValue(null) != s_programConfigSystem)
                s_configSystemField.SetValue(null, s_programConfigSystem);
        }

        /// <summary>Calls the service method as SOAP does: the return value first, then the out values.</summary>
        protected new object[] Invoke(string methodName, object[] parameters)
        {
            object[] outValues;
            bool isVoid;
            object result = Call(methodName, parameters, out outValues, out isVoid);
            return isVoid ? outValues : new[] { result }.Concat(outValues).ToArray();
        }

        /// <summary>Calls the service method on a worker thread; the callback gets the results as an InvokeCompletedEventArgs.</summary>
        protected new void InvokeAsync(string methodName, object[] parameters, SendOrPostCallback callback, object userState)
        {
            AsyncOperation operation = AsyncOperationManager.CreateOperation(userState);
            ThreadPool.QueueUserWorkItem(state =>
            {
                object[] results = null;
                Exception error = null;
                try
                {
                    results = Invoke(methodName, parameters);
                }
                catch (Exception e)
                {
                    error = e;
                }
                ConstructorInfo constructor = typeof(InvokeCompletedEventArgs).GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).First();
                object[] arguments = constructor.GetParameters().Select(p =>
                    p.ParameterType == typeof(object[]) ? results :
                    p.ParameterType == typeof(Exception) ? error :
                    p.ParameterType == typeof(bool) ? (object)false : userState).ToArray();
                operation.PostOperationCompleted(callback, constructor.Invoke(arguments));
            });
        }

        /// <summary>Calls the service method; the out values come back apart from the return value.</summary>
        public object InvokeService(string methodName, object[] parameters, out object[] outValues)
        {
            bool isVoid;
            return Call(methodName, parameters, out outValues, out isVoid);
        }

        private object Call(string methodName, object[] parameters, out object[] outValues, out bool isVoid)
        {
            try
            {
                return CallService(methodName, parameters, out outValues, out isVoid);
            }
            finally
            {
                KeepProgramConfiguration();
            }
        }

        private object CallService(string methodName, object[] parameters, out object[] outValues, out bool isVoid)
        {
            parameters = parameters ?? new object[0];
            string serviceName = GetType().Name;
            if (serviceName.EndsWith("Wse", StringComparison.Ordinal))
                serviceName = serviceName.Substring(0, serviceName.Length - 3);
            Type serviceType = typeof(WebServiceBase).Assembly.GetType(typeof(WebServiceBase).Namespace + "." + serviceName);
            MethodInfo method = serviceType == null ? null : serviceType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOut) == parameters.Length);
            if (method == null)
                throw WebServiceBase.Fault(WebServiceBase.ErrorNotSupported, "The document server stand-in has no " + serviceName + "." + methodName + ".");

            WebServiceBase service = (WebServiceBase)Activator.CreateInstance(serviceType);
            service.Url = Url;
            PropertyInfo headerProperty = GetType().GetProperty("SecurityHeaderValue");
            if (headerProperty != null)
                service.SecurityHeaderValue = (SecurityHeader)TypeMapper.Convert(headerProperty.GetValue(this, null), typeof(SecurityHeader), null);

            ParameterInfo[] formal = method.GetParameters();
            object[] actual = new object[formal.Length];
            int next = 0;
            for (int i = 0; i < formal.Length; i++)
            {
                if (!formal[i].IsOut)
                    actual[i] = TypeMapper.Convert(parameters[next++], formal[i].ParameterType, null);
            }
            object result;
            try
            {
                result = method.Invoke(service, actual);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            Func<Type, Type> toProxy = t => GetType().Assembly.GetType(GetType().Namespace + "." + t.Name);
            outValues = formal.Where(p => p.IsOut).Select(p => TypeMapper.ToClient(actual[p.Position], toProxy)).ToArray();
            isVoid = method.ReturnType == typeof(void);
            return TypeMapper.ToClient(result, toProxy);
        }
    }
}
