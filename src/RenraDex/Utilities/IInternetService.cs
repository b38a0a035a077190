/*
 * Internal contract for web requests and cookie handling, where each request method returns an
 * InternetResponse and takes extra headers as strings along with an Encoding.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;

namespace WelsaRio.RenraDex.Utilities
{
    /// <summary>
    /// Describes the interface for the Internet Service, including the Get and Post methods.
    /// </summary>
    internal interface IInternetService
    {
        InternetResponse Get(string url, bool allowCache, bool resyncRequest, ICollection<string> headers, Encoding encoding);
        InternetResponse Post(string url, byte[] data, string contentType, ICollection<string> headers, Encoding encoding);
        /// <summary>
        /// Unlike Get and Post, Send takes the method name as a parameter and accepts both body
        /// data and a cache flag.
        /// </summary>
        InternetResponse Send(string url, string method, byte[] data, string contentType, bool allowCache, ICollection<string> headers, Encoding encoding);
        CookieCollection GetCookieCollection(Uri uri);
        CookieContainer GetCookieContainer();
        string GetCookie(string url, string name);
        bool SetCookie(string url, string name, string data);
        bool DeleteCookies(string domain);
    }
}
