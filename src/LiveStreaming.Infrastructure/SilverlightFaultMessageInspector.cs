/*
 * Gives every outgoing fault reply the HTTP status 200 OK by attaching a new HTTP response
 * property, and leaves replies that are not faults as they are.
 */
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;

namespace LiveStreaming.Infrastructure
{
    public class SilverlightFaultMessageInspector:IDispatchMessageInspector
    {
        #region IDispatchMessageInspector Members
        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            //Silverlight shows fault message from WCF only for HTTP response with status code 200
            if (reply != null&&reply.IsFault)
            {
                HttpResponseMessageProperty responseMessageProperty = new HttpResponseMessageProperty();
                responseMessageProperty.StatusCode = System.Net.HttpStatusCode.OK;
                // Assigning under the standard property name replaces any HTTP response property
                // already on the reply.
                reply.Properties[HttpResponseMessageProperty.Name] = responseMessageProperty;
            }
        }

        /// <summary>
        /// The returned null is handed back by WCF as correlationState to BeforeSendReply, which
        /// does not use it.
        /// </summary>
        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            return null;
        }

        #endregion
    }
}
