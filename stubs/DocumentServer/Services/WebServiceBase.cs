// Stand-in for the base of the document server's web services (Autodesk.Connectivity.WebServices):
// each call checks the caller's ticket against the sessions of the store.
using System;
using System.Linq;
using System.Web.Services.Protocols;
using System.Xml;
using Autodesk.Connectivity.WebServices.Store;

namespace Autodesk.Connectivity.WebServices
{
    public abstract partial class WebServiceBase
    {
        public const string ErrorSignInRefused = "100";
        public const string ErrorBadTicket = "101";
        public const string ErrorNotFound = "102";
        public const string ErrorAlreadyExists = "103";
        public const string ErrorCheckedOut = "104";
        public const string ErrorNotCheckedOut = "105";
        public const string ErrorNotSupported = "199";

        public SecurityHeader SecurityHeaderValue { get; set; }

        public string Url { get; set; }

        /// <summary>Throws a SOAP fault whose detail carries the error code.</summary>
        public static Exception Fault(string code, string message)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode detail = doc.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
            XmlElement error = doc.CreateElement("errorcode");
            error.InnerText = code;
            detail.AppendChild(error);
            return new SoapException(code + ": " + message, SoapException.ServerFaultCode, "", detail);
        }

        /// <summary>A fault whose detail also carries a restriction: its code and parameters (the restricted object first).</summary>
        public static Exception Restricted(string code, string message, long restrictionCode, params string[] parameters)
        {
            SoapException fault = (SoapException)Fault(code, message);
            XmlElement restriction = fault.Detail.OwnerDocument.CreateElement("restriction");
            restriction.SetAttribute("code", restrictionCode.ToString());
            foreach (string parameter in parameters)
                restriction.AppendChild(fault.Detail.OwnerDocument.CreateElement("param")).InnerText = parameter;
            fault.Detail.AppendChild(restriction);
            return fault;
        }

        /// <summary>The signed-in user of this call; refuses a missing or unknown ticket.</summary>
        protected StoreUser CurrentUser(StoreData data)
        {
            string ticket = SecurityHeaderValue == null ? null : SecurityHeaderValue.Ticket;
            StoreSession session = data.Sessions.FirstOrDefault(s => s.Ticket == ticket);
            if (ticket == null || session == null)
                throw Fault(ErrorBadTicket, "Not signed in.");
            return data.Users.First(u => u.Id == session.UserId);
        }

        protected T Read<T>(Func<StoreData, StoreUser, T> read)
        {
            return DocumentStore.Read(d => read(d, CurrentUser(d)));
        }

        protected T Write<T>(Func<StoreData, StoreUser, T> change)
        {
            return DocumentStore.Write(d => change(d, CurrentUser(d)));
        }

        protected void Write(Action<StoreData, StoreUser> change)
        {
            DocumentStore.Write(d => change(d, CurrentUser(d)));
        }
    }
}
