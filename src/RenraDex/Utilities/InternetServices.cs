/*
 * InternetServiceFactory is the abstraction callers go through. EmptyInternetServiceFactory
 * returns one static EmptyInternetService on every Create call, and every member of that service
 * throws NotImplementedException instead of doing any network or cookie work.
 */
namespace WelsaRio.RenraDex.Utilities
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Fills the IInternetService contract without behaviour: each request and cookie method throws
    /// NotImplementedException, so any call through it fails at the call site.
    /// </summary>
    internal class EmptyInternetService : IInternetService
    {
        public bool DeleteCookies(string domain)
        {
            throw new NotImplementedException();
        }

        public InternetResponse Get(string url,  bool allowCache, bool resyncRequest, ICollection<string> headers, Encoding encoding)
        {
            throw new NotImplementedException();
        }

        public InternetResponse Post(string url,  byte[] data, string contentType, ICollection<string> headers, Encoding encoding)
        {
            throw new NotImplementedException();
        }

        public InternetResponse Send(string url, string method, byte[] data, string contentType, bool allowCache, ICollection<string> headers, Encoding encoding)
        {
            throw new NotImplementedException();
        }

        public string GetCookie(string url, string name)
        {
            throw new NotImplementedException();
        }

        public bool SetCookie(string url, string name, string data)
        {
            throw new NotImplementedException();
        }

        public CookieCollection GetCookieCollection(Uri uri)
        {
            throw new NotImplementedException();
        }

        public CookieContainer GetCookieContainer()
        {
            throw new NotImplementedException();
        }
    }

    internal abstract class InternetServiceFactory
    {
        /// <summary>
        /// Each subclass decides which IInternetService instance a caller receives and whether
        /// instances are shared.
        /// </summary>
        internal abstract IInternetService Create();
    }

    internal class EmptyInternetServiceFactory : InternetServiceFactory
    {
        /// <summary>
        /// Created once when the type initialises and shared by all factory instances, since the
        /// service holds no state.
        /// </summary>
        static readonly EmptyInternetService internetService = new EmptyInternetService();

        internal override IInternetService Create()
        {
            return internetService;
        }
    }
}
