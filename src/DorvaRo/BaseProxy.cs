/*
 * Base class for server proxies. It keeps a read-only name set in the constructor ("unknown" by
 * default), plus a public url and a proxy type that subclasses assign.
 */
using UnityEngine;

namespace DorvaRo{
    public class BaseProxy
    {
        public BaseProxy(string proxyName = "unknown")
        {
            _name = proxyName;
        }
        string _name;
        public string name
        {
            get { return _name; }
        }

        public string url;

        public ProxyType proxyType;


    }
}
