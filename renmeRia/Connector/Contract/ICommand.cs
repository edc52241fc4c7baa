/*
 * Contract for an action run on an Xrm Entity, exposing a settable Response string.
 */
using Microsoft.Xrm.Sdk;

namespace renmeRia.Connector.Contract
{
    public interface ICommand
    {
        void Execute(Entity targetEntity);
        string Response { get; set; }

        IOrganizationService OrganizationService { get; }
    }
}
