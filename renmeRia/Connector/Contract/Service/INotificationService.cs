/*
 * Declares action invocation with no input or for one package.
 */
using renmeRia.Connector.Data;

namespace renmeRia.Connector.Contract.Service
{
    public interface INotificationService
    {
        void InvokeActions();
        void InvokeAction(esl_package package);
    }
}
