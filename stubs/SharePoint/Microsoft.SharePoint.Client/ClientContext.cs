// Stand-in for Microsoft.SharePoint.Client.ClientRuntimeContext, ClientContext, ClientObject and ServerException
// (SharePoint 2010 client object model): requests are queued on the context and run by ExecuteQuery, in order,
// on the site collection's content file (Microsoft.SharePoint.Store.ContentStore, shared with the server stand-in).
namespace Microsoft.SharePoint.Client
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Net;
    using System.Xml.Linq;
    using Microsoft.SharePoint.Store;

    /// <summary>The context of client requests to one web.</summary>
    public class ClientRuntimeContext : IDisposable
    {
        private readonly List<Action<XElement>> pending = new List<Action<XElement>>();

        /// <summary>Initializes a new instance of the <see cref="ClientRuntimeContext"/> class.</summary>
        /// <param name="webFullUrl">The absolute URL of the web.</param>
        public ClientRuntimeContext(string webFullUrl)
        {
            this.Url = webFullUrl;
        }

        /// <summary>Gets the URL of the web.</summary>
        public string Url { get; private set; }

        /// <summary>Gets or sets the credentials sent with the requests (the content files have no permissions).</summary>
        public ICredentials Credentials { get; set; }

        /// <summary>Asks for a collection's items to be read by the next ExecuteQuery (the items a query selects are what callers load).</summary>
        /// <typeparam name="T">The client object type.</typeparam>
        /// <param name="clientObject">The collection.</param>
        /// <param name="retrievals">The properties to read (all are read).</param>
        public void Load<T>(T clientObject, params Expression<Func<T, object>>[] retrievals) where T : ClientObject
        {
            this.AddQuery(((ListItemCollection)(ClientObject)clientObject).Retrieve);
        }

        /// <summary>Runs the queued requests in order and writes the content file when one changed it.</summary>
        public virtual void ExecuteQuery()
        {
            List<Action<XElement>> queries;
            lock (this.pending)
            {
                queries = new List<Action<XElement>>(this.pending);
                this.pending.Clear();
            }

            XElement site = ContentStore.OpenSite(this.Url);
            lock (site.Document)
            {
                string before = site.ToString(SaveOptions.DisableFormatting);
                queries.ForEach(query => query(site));
                if (site.ToString(SaveOptions.DisableFormatting) != before)
                {
                    ContentStore.Save(site);
                }
            }
        }

        /// <summary>Releases the context.</summary>
        public void Dispose()
        {
            lock (this.pending)
            {
                this.pending.Clear();
            }
        }

        /// <summary>Queues a request for the next ExecuteQuery.</summary>
        /// <param name="query">The request, given the Site element.</param>
        internal void AddQuery(Action<XElement> query)
        {
            lock (this.pending)
            {
                this.pending.Add(query);
            }
        }
    }

    /// <summary>The client context of a web.</summary>
    public class ClientContext : ClientRuntimeContext
    {
        /// <summary>Initializes a new instance of the <see cref="ClientContext"/> class.</summary>
        /// <param name="webFullUrl">The absolute URL of the web.</param>
        public ClientContext(string webFullUrl)
            : base(webFullUrl)
        {
            this.Web = new Web(this);
        }

        /// <summary>Gets the web of the context.</summary>
        public Web Web { get; private set; }
    }

    /// <summary>An object of the server read or changed through a context.</summary>
    public abstract class ClientObject
    {
        /// <summary>Initializes a new instance of the <see cref="ClientObject"/> class.</summary>
        /// <param name="context">The context.</param>
        protected ClientObject(ClientRuntimeContext context)
        {
            this.Context = context;
        }

        /// <summary>Gets the context.</summary>
        public ClientRuntimeContext Context { get; private set; }
    }

    /// <summary>An error the server returned for a request.</summary>
    [Serializable]
    public class ServerException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="ServerException"/> class.</summary>
        /// <param name="message">The message.</param>
        public ServerException(string message)
            : base(message)
        {
        }
    }
}
