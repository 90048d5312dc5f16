/*
 * Owns the registry of server proxies and a first-in, first-out queue of deferred request calls.
 * The constructor creates the proxies, and GetProxy<T> looks them up by their type's full name.
 * Each request is queued as a target object, a method found by name through reflection, and that
 * method's arguments. Update, polled at most every 0.1 s, or the CheckForRequest coroutine invokes
 * the queue head only when it is not already invoking. The head stays queued until
 * RemoveFinishHttpRequest dequeues it or RetryHttpRequest re-arms it, so requests run one at a
 * time, in order.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Horizon.Collections;

namespace DorvaRo{

    public class ProxyManager
    {
        public ProxyManager()
        {
            // The registry is filled as soon as the manager is constructed.
            Init();
        }
        /// <summary>
        /// key=Name(string),  value=proxy(IProxy)
        /// </summary>
        Dictionary<string, BaseProxy> _proxies;
        /// <summary>
        /// Requests wait here, and only the head is ever invoked.
        /// </summary>
        Horizon.Collections.Queue<RequestQueueData> _requestQueue = new Horizon.Collections.Queue<RequestQueueData>();
        /// <summary>
        /// Holds the last head peeked by a queue check.
        /// </summary>
        RequestQueueData _requestQueueData;
        /// <summary>
        /// Time.time of the last queue check made from Update.
        /// </summary>
        float _updateTime = 0.0f;
        public object lockObj = new System.Object();

        /// <summary>
        /// 注册所有需要用到的Proxy
        /// </summary>
        private void RegisterProxy()
        {
            // Keys are each type's full name, such as "DorvaRo.UserInfoProxy", which is what
            // GetProxy<T> looks up; the constructor string is only the proxy's name. Registering
            // the same type twice makes Dictionary.Add throw ArgumentException.
            _proxies.Add(typeof(UserInfoProxy).ToString(), new UserInfoProxy("UserInfoProxy"));
            _proxies.Add(typeof(HeadNavProxy).ToString(), new HeadNavProxy("HeadNavProxy"));
            _proxies.Add(typeof(HomeCenterPageProxy).ToString(), new HomeCenterPageProxy("HomeCenterPageProxy"));
            _proxies.Add(typeof(CommonNavProxy).ToString(), new CommonNavProxy("CommonNavProxy"));
            _proxies.Add(typeof(CommonDetailViewProxy).ToString(), new CommonDetailViewProxy("CommonDetailViewProxy"));
            _proxies.Add(typeof(CommonListProxy).ToString(), new CommonListProxy("CommonListProxy"));
        }

        /// <summary>
        /// 初始化 ProxyManager
        /// </summary>
        public void Init()
        {
            // Replaces the dictionary, so calling Init again rebuilds every proxy as a new
            // instance.
            _proxies = new Dictionary<string, BaseProxy>();
            RegisterProxy();


        }

        /// <summary>
        /// 清除资源
        /// </summary>
        public void Clear()
        {
            // After Clear, every lookup returns null until Init runs again.
            _proxies.Clear();
        }

        /// <summary>
        /// 查找一个Proxy,用相应的实现名字索引Proxy
        /// </summary>
        /// <typeparam name="T">实现名</typeparam>
        /// <returns>实例化的存在于字典的代理对象</returns>
        public T GetProxy<T>() where T : BaseProxy
        {
            // For GetProxy<CommonListProxy>() this is "DorvaRo.CommonListProxy", matching the key
            // written in RegisterProxy.
            string proxyName = typeof(T).ToString();
            BaseProxy proxy = GetProxy(proxyName);
            if (proxy == null)
            {
                Debug.LogError("GetProxy name = '" + proxyName +
                    "' is not exist! you need register it at 'private void RegisterProxy()' !");
                return null;
            }
            return proxy as T;
        }

        public BaseProxy GetProxy(string name)
        {
            // An unknown name returns null without logging; only the generic overload logs the
            // miss.
            if (_proxies.ContainsKey(name))
            {
                return _proxies[name];
            }

            return null;
        }

        /// <summary>
        /// 通信更新
        /// </summary>
        public void Update()
        {
            // Limits queue checks to about ten per second once Time.time has passed 0.1. At 60
            // frames per second, a check happens roughly every sixth or seventh frame.
            if (Time.time - _updateTime > 0.1f)
            {
                _updateTime = Time.time;
                CheckForRequestQueue();
            }
        }


        public void CheckForRequestQueue()
        {
            if (_requestQueue.Count > 0)
            {
                _requestQueueData = _requestQueue.Peek();
                // A head that is already invoking blocks the queue: nothing behind it runs until
                // it is dequeued or re-armed.
                if (_requestQueueData != null && !_requestQueueData.isInvoking)
                {
                    // Set before the call, so later checks skip this head while it is in flight.
                    _requestQueueData.isInvoking = true;
                    if (_requestQueueData.args == null)
                    {
                        // The params overload stores an empty array rather than null when no
                        // arguments are given; Invoke accepts either for a parameterless method.
                        _requestQueueData.method.Invoke(_requestQueueData.proxyObject, null);
                    }
                    else
                    {
                        _requestQueueData.method.Invoke(_requestQueueData.proxyObject, _requestQueueData.args);
                    }
                }
            }
        }

        /// <summary>
        /// 协同 所有请求 
        /// </summary>
        public IEnumerator CheckForRequest()
        {
            while (true)
            {
                // Performs the same step as CheckForRequestQueue on a fixed 0.1 s wait, and loops
                // until the coroutine is stopped.
                yield return new WaitForSeconds(0.1f);
                if (_requestQueue.Count > 0)
                {
                    _requestQueueData = _requestQueue.Peek();
                    if (_requestQueueData != null && !_requestQueueData.isInvoking)
                    {
                        _requestQueueData.isInvoking = true;
                        if (_requestQueueData.args == null)
                        {
                            _requestQueueData.method.Invoke(_requestQueueData.proxyObject, null);
                        }
                        else
                        {
                            _requestQueueData.method.Invoke(_requestQueueData.proxyObject, _requestQueueData.args);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加请求
        /// </summary>
        /// <param name="methodInvokeProxy">The proxy object to invoke.</param>
        /// <param name="method">The method to invoke.</param>
        /// <param name="args">An array of arguments. The arguments' types should match the arguments' types defined for the method to invoke.</param>
        public void AddHttpRequest(object methodInvokeProxy, string method, object args, bool isShowZhuanquan = true)
        {
        }
        /// <summary>
        /// Unlike the overload above, isShowZhuanquan defaults to false here. Because the flag
        /// comes before the params arguments, a caller passing arguments must pass the flag too. A
        /// single non-bool third argument binds to the overload above instead.
        /// </summary>
        public void AddHttpRequest(object methodInvokeProxy, string method, bool isShowZhuanquan = false,params object[] args)
        {
            Type type = methodInvokeProxy.GetType();
            // GetMethod matches public methods only. It returns null for a name that is not found
            // and throws AmbiguousMatchException for an overloaded one.
            MethodInfo theMethod = type.GetMethod(method);

            RequestQueueData requestData = new RequestQueueData();
            requestData.args = args;
            requestData.isInvoking = false;
            requestData.method = theMethod;
            requestData.proxyObject = methodInvokeProxy;
            requestData.startTime = DateTime.Now;
            requestData.isShowZhuanquan = isShowZhuanquan;
            // Queued behind any earlier requests, and invoked only after they have all been
            // dequeued.
            _requestQueue.Enqueue(requestData);
        }

        /// <summary>
        /// 重试请求
        /// </summary>
        /// <returns>The http request.</returns>
        public IEnumerator RetryHttpRequest()
        {
            // After 0.25 s the head is re-armed, so the next check invokes it again with the same
            // arguments. This must run while the failed request is still at the head of the queue.
            yield return new WaitForSeconds(0.25f);
            RequestQueueData request = _requestQueue.Peek();
            request.isInvoking = false;
        }


        /// <summary>
        /// 移除请求（完成的请求）
        /// </summary>
        /// <returns>The finish http request.</returns>
        public RequestQueueData RemoveFinishHttpRequest()
        {
            // Removes and returns the head, so the next request runs on the following check. Call
            // it once for each finished request.
            return _requestQueue.Dequeue();
        }

        public Boolean HasZhuanquanRequestInQueue()
        {
            // True if any queued request, the running head included, set isShowZhuanquan.
            foreach (var item in _requestQueue)
            {
                if (item.isShowZhuanquan == true)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
