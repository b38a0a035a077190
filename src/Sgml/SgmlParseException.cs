using System;
using System.Text;
using System.Runtime.Serialization;
#if !PocketPC
using System.Security.Permissions;
#endif

namespace Sgml
{
    /// <summary>
    /// An exception that is throw when an SGML parsing error occurs.
    /// </summary>
    [Serializable()]
    class SgmlParseException : Exception
    {
        string m_entityContext;

        /// <summary>
        /// Initializes a new instance of the <see cref="SgmlParseException"/> class. 
        /// </summary>
        public SgmlParseException() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SgmlParseException"/> class with 
        /// a specified error message.
        /// </summary>
        /// <param name="message">The message text.</param>
        public SgmlParseException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SgmlParseException"/> class with 
        /// a specified error message and context.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="e">The entity context where the exception occured.</param>
        public SgmlParseException(string message, Entity e)
            : base(message)
        {
            if (e !=null) m_entityContext = e.Context();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SgmlParseException"/> class with 
        /// a specified error message and a reference to the inner Exception that is the 
        /// cause of this exception.
        /// </summary>
        /// <param name="message">The message text.</param>
        /// <param name="innerException">The inner Exception that is the cause of this exception.</param>
        public SgmlParseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SgmlParseException"/> class with 
        /// serialized data.
        /// </summary>
        /// <param name="streamInfo">The <see cref="SerializationInfo"/> that holds the serialized object data 
        /// about the exception being thrown.</param>
        /// <param name="streamCtx">The <see cref="StreamingContext"/> that contains contextual information 
        /// about the source or destination.</param>
        protected SgmlParseException(SerializationInfo streamInfo, StreamingContext streamCtx)
            : base(streamInfo, streamCtx)
        {
            if (streamInfo != null)
            {
                m_entityContext = streamInfo.GetString("entityContext");
            }
        }

        /// <summary>
        /// Gets the entity context where the exception occured.
        /// </summary>
        public string EntityContext
        {
            get { return m_entityContext; }
        }

#if !PocketPC
        /// <summary>
        /// Sets the <see cref="SerializationInfo"/> with information about the exception.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data 
        /// about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information 
        /// about the source or destination.</param>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("entityContext", m_entityContext);
            base.GetObjectData(info, context);
        }
#endif 
    }
}
