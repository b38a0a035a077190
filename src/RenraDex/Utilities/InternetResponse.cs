namespace WelsaRio.RenraDex.Utilities
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Result of one HTTP request. Fields are internal so the service can fill them, and callers
    /// read them through the properties.
    /// </summary>
    public class InternetResponse
    {
        internal string html;
        internal IList<string> redirects;
        internal string headers;
        internal Exception exception;
        internal byte[] data;
        internal string contentType;
        /// <summary>
        /// Without a status, a response counts as a server error (500); the exception constructor
        /// keeps this default.
        /// </summary>
        internal int statusCode = 500;
        internal string statusText = "Internal Server Error";

        /// <summary>
        /// Failure result: page text and headers are empty, redirects is an empty list, data is
        /// null, content type is null and the status stays 500.
        /// </summary>
        internal InternetResponse(Exception exception)
        {
            this.html = string.Empty;
            this.redirects = new List<string>(0);
            this.headers = string.Empty;
            this.exception = exception;
            this.data = null;
        }

        /// <summary>
        /// Stores the arguments as given, with no null checks and no copy of the redirects list or
        /// data array.
        /// </summary>
        internal InternetResponse(string html, IList<string> redirects, string headers, Exception exception, byte[] data, string contentType, int statusCode, string statusText)
        {
            this.html = html;
            this.redirects = redirects;
            this.headers = headers;
            this.exception = exception;
            this.data = data;
            this.contentType = contentType;
            this.statusCode = statusCode;
            this.statusText = statusText;
        }

        /// <summary>
        /// Gets the HTML of this web page.
        /// </summary>
        public string HTML
        {
            get
            {
                return this.html;
            }
        }

        /// <summary>
        /// Gets the redirects history
        /// </summary>
        public IList<string> Redirects
        {
            get
            {
                return this.redirects;
            }
        }

        /// <summary>
        /// Gets the HTTP headers
        /// </summary>
        public string Headers
        {
            get
            {
                return this.headers;
            }
        }

        /// <summary>
        /// Gets the Exception object thrown during sending this request or null in successful case.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return this.exception;
            }
        }

        /// <summary>
        /// Gets the raw data of the response.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return this.data;
            }
        }

        /// <summary>
        /// Gets the content type of the response.
        /// </summary>
        public string ContentType
        {
            get
            {
                return this.contentType;
            }
        }

        /// <summary>
        /// Gets the status code sent with response
        /// </summary>
        public int StatusCode
        {
            get
            {
                return this.statusCode;
            }
        }

        /// <summary>
        /// Gets the status text sent with response
        /// </summary>
        public string StatusText
        {
            get
            {
                return this.statusText;
            }
        }

        /// <summary>
        /// Redirect codes (300 to 399) count as success here, and the default 500 does not.
        /// </summary>
        public bool IsSuccessStatusCode
        {
            get
            {
                return this.StatusCode >= 200 && this.StatusCode <= 399;
            }
        }
    }
}
