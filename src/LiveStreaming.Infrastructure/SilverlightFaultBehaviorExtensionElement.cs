/*
 * Lets a WCF service switch on, through configuration, an endpoint behavior that adds a
 * SilverlightFaultMessageInspector to the dispatch runtime of each endpoint it is applied to. The
 * class is both the configuration element and the behavior: CreateBehavior returns a new instance
 * of itself, and only ApplyDispatchBehavior does any work.
 */
using System;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;

namespace LiveStreaming.Infrastructure
{
    public class SilverlightFaultBehaviorExtensionElement:BehaviorExtensionElement,IEndpointBehavior
    {
        public override Type BehaviorType
        {
            get { return typeof(SilverlightFaultBehaviorExtensionElement); }
        }
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            SilverlightFaultMessageInspector messageInspector = new SilverlightFaultMessageInspector();
            if (endpointDispatcher != null)
            {
                endpointDispatcher.DispatchRuntime.MessageInspectors.Add(messageInspector);
            }

        }
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        public void Validate(ServiceEndpoint endpoint) { }

        protected override object CreateBehavior()
        {
            return new SilverlightFaultBehaviorExtensionElement();
        }

    }
}
