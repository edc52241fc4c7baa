/*
 * Base class for CRM plug-ins. Each subclass adds (stage, message, entity, handler) tuples to
 * RegisteredEvents in its constructor, and Execute runs the first handler that matches the current
 * call. When no locator provider is set yet, the static constructor puts a Unity container with
 * the AutoMapper profiles behind the global ServiceLocator. Each call then builds a
 * LocalPluginContext on a child container. That context registers the CRM services, the settings
 * read from the active esl_account record, and the auth and document service types those settings
 * select. Failures become InvalidPluginExecutionException, and the finally block clears
 * data-context changes and disposes the child container.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AutoMapper;
using renmeRia.Connector;
using renmeRia.Connector.Commands;
using renmeRia.Connector.Connector;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Microsoft.Crm.Sdk.Messages;
using CommonServiceLocator;
using Unity;
using Unity.ServiceLocation;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;

namespace renmeRia.Crm.Plugins
{
  /// <summary>
  /// Base class for all Plug-in classes.
  /// </summary>
  public abstract class PluginBase : IPlugin
  {
    /// <summary>
    /// Shared by every plug-in instance in the AppDomain. Init holds this lock while reading and
    /// applying settings, so concurrent requests do that one at a time.
    /// </summary>
    static readonly object syncObject = new object();


    static PluginBase()
    {
      IUnityContainer container = new UnityContainer();
      // Only the first type initializer that finds no provider builds the root container; later
      // ones reuse the existing locator.
      if (!ServiceLocator.IsLocationProviderSet)
      {
        container.AddExtension(new EslUnityExtension());
        // The provider lambda wraps the same root container each time ServiceLocator.Current is
        // read.
        ServiceLocator.SetLocatorProvider(() => new UnityServiceLocator(container));
        var config = new MapperConfiguration(cfg =>
        {
          cfg.AddProfile<CrmToEslMapperProfile>();
          cfg.AddProfile<CrmEntitiesMapperProfile>();
        });
        // The mapper is registered once on the root, so every child container resolves this same
        // instance.
        container.RegisterInstance<IMapper>(config.CreateMapper());
      }

      else
      {
        container = ServiceLocator.Current.GetInstance<IUnityContainer>();
      }
      
    }

    /// <summary>
    /// Main entry point for he business logic that the plug-in is to execute.
    /// </summary>
    /// <param name="provider">The <see cref="IServiceProvider"/> which contains the services.</param>
    public void Execute(IServiceProvider provider)
    {
      // The context and the handler of this call are locals: CRM may run one cached instance for
      // several requests at once.
      ILocalPluginContext localContext = null;
      Action<ILocalPluginContext> executeThis = null;
      try
      {
        localContext = new LocalPluginContext(provider);
        // IsExecutable returns false only when no registered tuple matches the stage, message and
        // entity.
        if (!IsExecutable(localContext, out executeThis))
        {
          // executeThis is always null on this path, so any skip with an execution context is
          // traced.
          if (executeThis == null && localContext.PluginExecutionContext != null)
          {
            var ctx = localContext.PluginExecutionContext;
            localContext.Trace($" >> {ctx.PrimaryEntityName}[{ctx.PrimaryEntityId}][{ctx.MessageName}][{ctx.Stage}] (skipped)");
          }

          return;
        }
        var target = localContext.GetTarget();
        var keys = string.Empty;
        // The keys are only logged: a target carrying name and accountid gives "name,accountid".
        if (target != null) keys = string.Join(",", target.Attributes.Keys);
        // executeThis is non-null here because IsExecutable just returned true.
        localContext.Trace($"Before - {GetType().Name}.{executeThis.Method.Name} >> {target?.LogicalName} [{keys}] | Depth={localContext.PluginExecutionContext?.Depth}");
        executeThis(localContext);
      }
      catch (renmeRiaException e)
      {
        // Errors of the plug-in's own type reach the user as their message only, without stack or
        // trace text.
        throw new InvalidPluginExecutionException(e.Message + Environment.NewLine);
      }
      catch (Exception e)
      {
        // The array holds [message, technical detail, "Error"]; only slot 1 is extended below,
        // with entity/message/stage, the stack trace and every accepted trace line.
        var displayErrors = CheckForErrorMessageAndTechDetail(e.Message);
        var context = localContext?.PluginExecutionContext;
        if (context != null)
        {
          displayErrors[1] += $"{context.PrimaryEntityName} {context.MessageName} {context.Stage}";
        }
        displayErrors[1] += $"|{e.StackTrace}";
        if (localContext != null)
        {
          displayErrors[1] += localContext.TraceStack;
        }                
        // Angle brackets become underscores, and the parts are joined as "message// detail//
        // Error".
        throw new InvalidPluginExecutionException(string.Join("// ",displayErrors).Replace("<","_").Replace(">", "_"));
      }
      finally
      {
        // Runs even when the call was skipped or failed. executeThis may be null here, hence the
        // null-conditional access.
        localContext?.Trace($"After - {GetType().Name}.{executeThis?.Method?.Name}");
        // DataContext resolves IEslContext lazily, so this line resolves one even when the handler
        // never used it. When the context constructor threw, localContext is null and both lines
        // are skipped.
        localContext?.DataContext?.ClearChanges();
        localContext?.Container?.Dispose();
      }
    }

    /// <summary>
    /// Per-request context. The attribute makes the debugger step over its members.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    protected internal class LocalPluginContext : ILocalPluginContext
    {
      /// <summary>
      /// Collects every message Trace accepted, so Execute can attach them to the error detail.
      /// </summary>
      private readonly StringBuilder _traceStack;
      private IEslContext _dataContext;
      private IMapper _mapper;

      internal LocalPluginContext(IServiceProvider serviceProvider)
      {
        _traceStack= new StringBuilder();
        // Registrations go into a child container, so per-request services and settings stay out
        // of the root and are dropped when Execute disposes it.
        Container = ServiceLocator.Current.GetInstance<IUnityContainer>()
          .CreateChildContainer();

        Container.RegisterInstance(serviceProvider);
        
        // Order matters: UserId is needed to create the organization service, and Init reads
        // settings through that service and the execution context.
        PluginExecutionContext = (IPluginExecutionContext)serviceProvider.GetService(typeof(IPluginExecutionContext));

        var factory = (IOrganizationServiceFactory)serviceProvider.GetService(typeof(IOrganizationServiceFactory));
        OrganizationService = factory.CreateOrganizationService(PluginExecutionContext.UserId);
        Container.RegisterInstance(OrganizationService);


        TracingService = (ITracingService)serviceProvider.GetService(typeof(ITracingService));
        Container.RegisterInstance(TracingService);

        try
        {
          Init();
        }
        catch
        {
          // A context that fails to start is never handed back, so its child container is released
          // here.
          Container.Dispose();
          throw;
        }

        // Registered last, so only a fully initialized context can be resolved from the container.
        Container.RegisterInstance<ILocalPluginContext>(this);
      }

      public IOrganizationService OrganizationService { get; }

      public IEslContext DataContext
      {
        get
        {
          // Resolved on first access, after SetSettings and Init have made the registrations it
          // may depend on.
          return _dataContext ?? (_dataContext = Container.Resolve<IEslContext>());
        }
      }

      public IPluginExecutionContext PluginExecutionContext { get; }

      public ITracingService TracingService { get; }

      public IUnityContainer Container { get; }

      public IRalnevioSetting Settings { get; private set; }

      public IMapper Mapper => _mapper ?? (_mapper = Container.Resolve<IMapper>());

      public string TraceStack => _traceStack.ToString();

      public Entity GetTarget()
      {
        var parameters = PluginExecutionContext.InputParameters;
        // Returns null when there is no Target or it is not an Entity, for example the
        // EntityReference a Delete carries.
        return parameters.ContainsKey("Target") ? parameters["Target"] as Entity : null ;
      }

      public EntityReference GetTargetReference()
      {
        // Delete-style messages carry an EntityReference Target; other messages fall back to the
        // Entity target.
        return PluginExecutionContext.InputParameters["Target"] as EntityReference ??
                GetTarget().ToEntityReference();
      }

      /// <summary>
      /// Registers the settings and picks the implementations by the two flags, where null counts
      /// as false. Integration plus online gives OnLineAuthProvider; integration without online
      /// gives OnPremiseAuthProvider; either way SharePointDocumentService is used. No integration
      /// gives NoAuthProvider and DocumentService.
      /// </summary>
      public void SetSettings(IRalnevioSetting settings)
      {
        Settings = settings;
        Container.RegisterInstance(settings);
        if (Settings.esl_sharepointintegration == true)
        {
          if (Settings.esl_issharepointonline == true)
          {
            Container.RegisterType<IAuthProvider, OnLineAuthProvider>();
          }
          else
          {
            Container.RegisterType<IAuthProvider, OnPremiseAuthProvider>();
          }
          Container.RegisterType<IDocumentService, SharePointDocumentService>();
        }
        else
        {
          Container.RegisterType<IAuthProvider, NoAuthProvider>();
          Container.RegisterType<IDocumentService, DocumentService>();
        }
      }

      public void Trace(string message)
      {
        // Blank messages, or a missing tracing service, are dropped entirely and never reach the
        // trace stack.
        if (string.IsNullOrWhiteSpace(message) || TracingService == null)
          return;
        if (System.Diagnostics.Debugger.IsAttached)
          System.Diagnostics.Trace.WriteLine(message);
        _traceStack.AppendLine(message);
        if (PluginExecutionContext == null)
        {
          TracingService.Trace(message);
        }
        else
        {
          // The correlation id and initiating user are added only to the CRM trace, not to the
          // trace stack.
          TracingService.Trace(
            "{0}, Correlation Id: {1}, Initiating User: {2}",
            message,
            PluginExecutionContext.CorrelationId,
            PluginExecutionContext.InitiatingUserId);
        }
        
      }



      private void Init()
      {
        lock (syncObject)
        {
          var settings = ReadSettingsFromCrm();
          SetSettings(settings);
          if (Settings == null)
            throw new renmeRiaException("No active [esl_account] was found");
        }

        // Named registrations, resolvable only by the names "ApiKey", "Url" and "Origin".
        Container.RegisterInstance("ApiKey", Settings.esl_apikey);
        Container.RegisterInstance("Url", Settings.esl_apiurl);
        Container.RegisterInstance("Origin", PluginExecutionContext.OrganizationName);
      }

      /// <summary>
      /// Loads all columns of the active esl_account records. The first one returned is used, and
      /// the method throws when none exists.
      /// </summary>
      public IRalnevioSetting ReadSettingsFromCrm()
      {
        esl_account entity;
        
        var query = new QueryExpression
        {
            EntityName = "esl_account",
            ColumnSet = new ColumnSet(true),
            Criteria =
            {
                Conditions =
                {
                    new ConditionExpression(
                        "statecode",
                        ConditionOperator.Equal,
                        esl_accountState.Active.ToInt())
                }
            }
        };

        var response = OrganizationService.RetrieveMultiple(query);
        if (response.Entities.Count < 1)
            throw new InvalidOperationException("Renmeria Account record not found.");

        entity = response.Entities[0].ToEntity<esl_account>();

        // Origin is filled from the organization name only when a client id is set.
        if (!string.IsNullOrEmpty(entity.esl_clientid))
        {
          entity.Origin = PluginExecutionContext.OrganizationName;
        }

        return entity;
      }
    }
    /// <summary>
    /// Each tuple is (stage, message name, primary entity name or blank for any entity, handler).
    /// The first match in insertion order wins.
    /// </summary>
    protected ICollection<Tuple<int, string, string, Action<ILocalPluginContext>>> RegisteredEvents { get; } = new Collection<Tuple<int, string, string, Action<ILocalPluginContext>>>();

    /// <summary>
    /// Check stage, message name and entity name.
    /// </summary>
    protected bool IsExecutable(ILocalPluginContext localContext, out Action<ILocalPluginContext> executeThis)
    {
      var context = localContext.PluginExecutionContext;
      // Example: a PostOperation "Delete" on esl_templatedocument matches a tuple with that stage,
      // "Delete" and either "esl_templatedocument" or a blank entity name.
      executeThis =
       RegisteredEvents.Where(a => a.Item1 == context.Stage && a.Item2 == context.MessageName && (string.IsNullOrWhiteSpace(a.Item3) || a.Item3 == context.PrimaryEntityName))
           .Select(a => a.Item4).FirstOrDefault();
      return executeThis != null;
    }

    /// <summary>
    /// Returns [message, technical detail, "Error"]. The input passes through unchanged unless it
    /// contains "messageKey" and text follows "Optional details".
    /// </summary>
    protected internal string[] CheckForErrorMessageAndTechDetail(string error)
    {
      var finalErrorMsg = new string[3] { error, "", "Error" };
      if (error.Contains("messageKey"))
      {
        // Captures the rest of the line after "Optional details" and any colons and whitespace,
        // e.g. the JSON in "Optional details: {...}".
        var re = new Regex("Optional details:*\\s*([^\\n\\r]*)?", RegexOptions.IgnoreCase);
        var matches = re.Matches(error);
        var message = matches.Count > 0 ? matches[0].Groups[1].Value : null;
        if (!string.IsNullOrEmpty(message))
        {
          // The text after "Optional details:" is parsed as JSON; text that is not JSON leaves the
          // error unchanged.
          RalnevioException sve;
          try
          {
            sve = Newtonsoft.Json.JsonConvert.DeserializeObject<RalnevioException>(message);
          }
          catch (Newtonsoft.Json.JsonException)
          {
            return finalErrorMsg;
          }

          // The default internal key is replaced by the text from GetMessage(); any other key
          // shows the deserialized Message.
          finalErrorMsg[0] = sve.MessageKey == "error.internal.default" ? sve.MessageKey.GetMessage() : sve.Message;
          // With Technical null, matches still holds the "Optional details" match, so the detail
          // becomes that JSON text. With Technical set but no "Response" line, the detail is all
          // of Technical.
          if (sve.Technical != null)
            matches = new Regex("Response:*\\s*([^\\n\\r]*)?", RegexOptions.IgnoreCase).Matches(sve.Technical);
          if (matches.Count > 0 && matches[0].Groups.Count > 0)
            finalErrorMsg[1] = matches[0].Groups[1].Value;
          else
            finalErrorMsg[1] = sve.Technical;
        }
      }

      return finalErrorMsg;
    }



    /// <summary>
    /// SetStateRequest changes state and status together in one call.
    /// </summary>
    protected void UpdateRecordState(IOrganizationService service, EntityReference entity, OptionSetValue state,
      OptionSetValue code)
    {
      var request = new SetStateRequest();

      request.EntityMoniker = entity;
      request.State = state;
      request.Status = code;

      service.Execute(request);
    }

    /// <summary>
    /// Use SetStateRequest to change the statuscode for an existing record.
    /// </summary>
    /// <param name="service"></param>
    /// <param name="entity"></param>
    /// <param name="state"></param>
    /// <param name="code"></param>
    protected void UpdateRecordState(IOrganizationService service, Entity entity, OptionSetValue state, OptionSetValue code)
    {
      UpdateRecordState(service, entity.ToEntityReference(), state, code);
    }
    /// <summary>
    /// Use SetStateRequest to change the statuscode for an existing record.
    /// </summary>
    /// <param name="service"></param>
    /// <param name="entity"></param>
    /// <param name="state"></param>
    /// <param name="code"></param>
    protected void UpdateRecordState(IOrganizationService service, Entity entity, int state, int code)
    {
      // Converts the raw ints to OptionSetValue and delegates to the reference overload.
      UpdateRecordState(service, entity.ToEntityReference(), state.ToOptionSetValue(), code.ToOptionSetValue());
    }
  }
}
