/*
 * Holds one queued request: target object, reflected method, arguments, invoking flag, enqueue
 * time and isShowZhuanquan.
 */
using System;
using System.Reflection;

namespace DorvaRo
{
    public class RequestQueueData
    {
        public Object proxyObject;
        public MethodInfo method;
        public Object[] args;
        public Boolean isInvoking;
        public DateTime startTime;
        public Boolean isShowZhuanquan;
    }

}
