/*
 * Wraps a security-service record of entities and ACLs so callers can read and replace its ACL
 * list and its entity-to-ACL links as client objects. Each getter builds a new list from the proxy
 * arrays on every call, so changes to a returned list reach the record only when the list is
 * assigned back through the setter. Each setter replaces the whole proxy array. ACL entries are
 * converted both ways through the shared ACL services instance, while entity links are wrapped
 * around, and later unwrapped to, their proxy objects. The internal ServerState hands the record
 * on to calls that send it.
 */
using System.Collections.Generic;

using Connectivity.Proxies.Security;
using SecProxy = Connectivity.Proxies.Security.SecurityServiceProxy;
using Connectivity.Services.Foundation;

namespace Connectivity.Services.Document
{
    /// <summary>
    /// Client side implementation of Web Service EntsAndACLs
    /// </summary>
    public class EntAclSets
    {
        private SecProxy.EntsAndACLs m_serverState;

        internal EntAclSets(SecProxy.EntsAndACLs serverState)
        {
            m_serverState = serverState;
        }

        public EntAclSets() : this(new SecProxy.EntsAndACLs()){}

        public List<Acl> Acls
        {
            get
            {
                List<Acl> Acls = new List<Acl>();
                // A null ACLArray yields an empty list rather than an error.
                if (m_serverState.ACLArray != null)
                {
                    for (int i = 0; i < m_serverState.ACLArray.Length; i++)
                    {
                        Acls.Add(new Acl(m_serverState.ACLArray[i].Id, 
                            AclServices.Instance.BuildAceListFromACL(m_serverState.ACLArray[i])));
                    }
                }
                return Acls;
            }
            set 
            {
                // The array is sized from value first, so value must not be null; an empty list
                // leaves a zero-length array, not null.
                m_serverState.ACLArray = new SecProxy.ACL[value.Count];

                for (int i = 0; i < value.Count; i++)
                {
                    SecProxy.ACL acl = new SecProxy.ACL();
                    acl.Id = value[i].Id;
                    acl.ACEArray = AclServices.Instance.ConvertToProxyAceArray(value[i].Aces);

                    m_serverState.ACLArray[i] = acl;
                }
            }
        }
        public List<EntAclSet> EntAcls
        {
            get
            {
                List<EntAclSet> entAcls = new List<EntAclSet>();
                if (m_serverState.EntACLArray != null)
                {
                    for (int i = 0; i < m_serverState.EntACLArray.Length; i++)
                    {
                        entAcls.Add(new EntAclSet(m_serverState.EntACLArray[i]));
                    }
                }
                return entAcls;
            }
            set 
            {
                m_serverState.EntACLArray = new SecProxy.EntACL[value.Count];

                for (int i = 0; i < value.Count; i++)
                {
                    m_serverState.EntACLArray[i] = value[i].ServerState;
                }
            }
        }

        internal SecProxy.EntsAndACLs ServerState
        {
            get { return m_serverState; }
        }
    }
}
