/*
 * Read-only view of integration settings: SharePoint credentials and URLs, API key and URL,
 * document limits and accepted file types. It also has helpers that split a URL, produce an
 * authorization token or credentials, and test a file extension.
 */
using System;
using System.Net;

namespace renmeRia.Connector.Contract
{
    public interface IRalnevioSetting
    {
        String esl_sharepointusername { get; }
        String esl_sharepointpassword { get; }
        String esl_sharepointcompleteddocumentsurl { get; }
        Int32? esl_SharePointFetchCount { get; }
        String esl_sharepointdocumentsurl { get; }
        String esl_apikey { get; }
        String esl_apiurl { get; }
        String esl_clientid { get; }
        Boolean? esl_sharepointintegration { get; }
        /// <summary>
        /// Nullable, so callers must decide what a missing limit means.
        /// </summary>
        Int32? esl_maximumnumberofdocuments { get; }
        int MaximumDocumentSize { get; }
        string[] AcceptedFileTypes { get; }
        String esl_signerurl { get; }
        String esl_designerurl { get; }
        Boolean? esl_issharepointonline { get; }
        String Origin { get; }
        UrlParts SplitUrl(string url);
        string GetAuthorizationToken();
        ICredentials GetCredentials();
        bool HasAcceptedFileType(string extension);
    }
}
