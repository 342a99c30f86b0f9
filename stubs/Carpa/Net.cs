// Stand-in for the Carpa framework, which cannot be had: Carpa.Net. The original called a web server;
// here a proxy calls its server class in the same process.
using System;
using Carpa.Collections;

namespace Carpa.Net
{
    public delegate void WebServiceSucceedEventHandler();

    public delegate void WebServiceSucceedEventHandler<T>(T result);

    [AttributeUsage(AttributeTargets.Class)]
    public class WebServiceProxyTypeAttribute : Attribute
    {
        public WebServiceProxyTypeAttribute(Type proxyType)
        {
            ProxyType = proxyType;
        }

        public Type ProxyType { get; private set; }
    }

    public abstract class WebServiceProxy
    {
        /// <summary>Runs the call and hands its result to the success callback; an exception goes up to the caller.</summary>
        protected void Invoke<T>(Func<T> call, WebServiceSucceedEventHandler<T> onSuccess)
        {
            T result = call();
            onSuccess?.Invoke(result);
        }

        protected void Invoke(Action call, WebServiceSucceedEventHandler onSuccess)
        {
            call();
            onSuccess?.Invoke();
        }

        /// <summary>What a form finds in its ServerContext before its Initialize runs.</summary>
        public virtual IHashObject GetServerContext(IHashObject pageParams)
        {
            return new HashObject();
        }

        /// <summary>The rows of a form's paged grid, all at once.</summary>
        public virtual IHashObjectList GetPagerData(IHashObject queryParams)
        {
            return new HashObjectList();
        }
    }
}
