/*
 * Receives an event through the service contract and stores it as one new notification record in
 * the CRM. PostESLEvent logs the event and passes it to InsertIntoCRM, which opens a client from
 * the "CrmLocal" connection string, maps the event's fields onto the record and creates it. Any
 * failure there is logged and rethrown, and PostESLEvent then turns it into a "FAILED" reply
 * instead of a fault. The two echo methods only prefix their input.
 */
using System;
using System.Reflection;
using Microsoft.Xrm.Tooling.Connector;
using Microsoft.Xrm.Sdk;
using log4net;
using System.ServiceModel.Activation;
using System.Configuration;

namespace Ralnevio.ESL.WebServices.ESLEventReceiverService
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    public class PostEvent : IPostEvent
    {
        public string EchoWithGet(string s)
        {
            return "You said " + s;
        }

        public string EchoWithPost(string s)
        {
            return "You said " + s;
        }

        string conStr = ConfigurationManager.ConnectionStrings["LocalDBString"].ConnectionString;
        
        public string PostESLEvent(EventData content)
        {
            LogInfo("Event Received.");

            try
            {
                // A null content throws here inside the try, so the caller gets a FAILED reply
                // rather than a fault.
                LogInfo("Event Name: " + content.name + " PackageId: " + content.packageId);

                InsertIntoCRM(content);

                LogInfo("Done with Insert into CRM function for notification: " + content.name);
            }
            catch (Exception e)
            {
                LogException("Exception occurred. ", e);

                // No separator is added, so a message "Timeout" yields "FAILEDTimeout".
                return "FAILED" + e.Message;
            }

            return "SUCCESS!";
        }

        private void LogInfo(string message)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            log.Info(message);
        }

        private void LogException(string message, Exception ex)
        {
            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

            // Walks the inner-exception chain and writes one Error entry per level, all with the
            // same message; an exception wrapping one inner exception gives two entries.
            while (ex != null)
            {
                log.Error(message, ex);

                ex = ex.InnerException;
            }
        }

        public void InsertIntoCRM(EventData evtData)
        {
            try
            {
                using CrmServiceClient crmConn = new CrmServiceClient(ConfigurationManager.ConnectionStrings["CrmLocal"].ConnectionString);
                // The using declaration disposes the client when the try block ends, after Create
                // has run.
                IOrganizationService crmService = crmConn.OrganizationServiceProxy;

                LogInfo("Created connection successfully");

                LogInfo("Creating entity: " + evtData.name);
                Entity evtNtf = new Entity("esl_renmerianotification");
                // The package id fills both esl_id and esl_packageid, while the event name goes
                // into esl_status.
                evtNtf.Attributes["esl_id"] = evtData.packageId;
                evtNtf.Attributes["esl_status"] = evtData.name;
                evtNtf.Attributes["esl_packageid"] = evtData.packageId;
                evtNtf.Attributes["esl_session"] = evtData.sessionUser;
                evtNtf.Attributes["esl_message"] = evtData.message;

                LogInfo("Will insert entity in CRM: " + evtData.name);
                crmService.Create(evtNtf);
                LogInfo("Created entity successfully: " + evtData.name);
            }
            catch (Exception e)
            {
                // The chain is logged here and again by PostESLEvent's catch after the rethrow.
                LogException(e.Message, e);
                throw;
            }
        }
    }
}
