using AutoMapper;
using renmeRia.Connector.Data;
using Unity;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Query;
using System.ServiceModel;
using Entity = Microsoft.Xrm.Sdk.Entity;

namespace renmeRia.Connector.Contract
{
    /// <summary>
    /// Bundles the services a plug-in step needs, so commands receive one object instead of many.
    /// </summary>
    public interface ILocalPluginContext
    {
        /// <summary>
        /// Gets the organization service.
        /// </summary>
        IOrganizationService OrganizationService { get; }

        /// <summary>
        /// Gets the entity data context
        /// </summary>
        IEslContext DataContext { get; }

        /// <summary>
        /// Gets the plug-in execution context.
        /// </summary>
        IPluginExecutionContext PluginExecutionContext { get; }

        /// <summary>
        /// Gets the tracing service.
        /// </summary>
        ITracingService TracingService { get; }

        /// <summary>
        /// DI Container
        /// </summary>
        IUnityContainer Container { get; }

        /// <summary>
        /// SDK settings
        /// </summary>
        IRalnevioSetting Settings { get; }

        /// <summary>
        /// Automapper
        /// </summary>
        IMapper Mapper { get; }

        /// <summary>
        /// Holds the accumulated trace output; Trace adds to it.
        /// </summary>
        string TraceStack { get; }

        void Trace(string message);

        /// <summary>
        /// GetTarget returns the full entity, while GetTargetReference returns only its reference.
        /// </summary>
        Entity GetTarget();
        EntityReference GetTargetReference();

        /// <summary>
        /// Sets the SDK settings.
        /// </summary>
        void SetSettings(IRalnevioSetting settings);

        /// <summary>
        /// Reads the SDK settings from CRM.
        /// </summary>
        IRalnevioSetting ReadSettingsFromCrm();
    }
}
