// Stands in for the plug-in registration an administrator enters in the Plugin Registration Tool for the
// renmeRia.Crm.Plugins assembly: one step per line (class, message, primary entity or "" for any, stage,
// filtering attributes, pre- and post-image as "Name" for all attributes or "Name(attribute,...)").
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Xrm.Sdk;

namespace Crm
{
    static class PluginSteps
    {
        const string SignerImage = "CustomImage(esl_signerlabelid,esl_signingstatus,esl_packageid)";

        internal static readonly Step[] Table =
        {
            S("CommandPlugin", "Create", "esl_plugincommand", 40, post: "PostImage"),
            S("ConventionPlugin", "SetStateDynamicEntity", "esl_convention", 20),
            S("ConventionPlugin", "SetStateDynamicEntity", "esl_convention", 40),
            S("DocumentPlugin", "Delete", "esl_document", 10, pre: "PreImage(statecode,esl_packageid)"),
            S("DocumentPlugin", "Delete", "esl_document", 40, pre: "PreImage(statecode,esl_packageid)"),
            S("EslAccountPlugin", "Update", "esl_account", 40),
            S("GlobalPlugin", "esl_cloneentity", "", 40),
            S("GlobalPlugin", "esl_FetchSharePointDocuments", "", 40),
            S("NotePlugin", "Create", "annotation", 10),
            S("NotePlugin", "Update", "annotation", 10),
            S("NotificationPlugin", "Create", "esl_renmerianotification", 40),
            S("NotificationPlugin", "Update", "esl_renmerianotification", 40, filter: "esl_message", post: "PostImage"),
            S("PackagePlugin", "Create", "esl_package", 20),
            S("PackagePlugin", "Create", "esl_package", 40, post: "PostImage"),
            S("PackagePlugin", "Update", "esl_package", 20, filter: "esl_basedontemplate", pre: "PreImage(esl_basedontemplate)"),
            S("PackagePlugin", "Update", "esl_package", 40, pre: "CustomImage", post: "CustomImage"),
            S("PackagePlugin", "SetStateDynamicEntity", "esl_package", 40),
            S("PackagePlugin", "Delete", "esl_package", 10, pre: "PreImage(statuscode,esl_webpackageid)"),
            S("PackagePlugin", "Delete", "esl_package", 40, pre: "PreImage(statuscode,esl_webpackageid)"),
            S("SignerLabelPlugin", "Create", "esl_signerlabel", 40, post: "PostImage"),
            S("SignerLabelPlugin", "Delete", "esl_signerlabel", 10, pre: "PreImage(esl_conventionid)"),
            S("SignerPlugin", "Create", "esl_signer", 20),
            S("SignerPlugin", "Update", "esl_signer", 20, filter: "esl_signingstatus"),
            S("SignerPlugin", "Update", "esl_signer", 40, filter: "esl_signerlabelid,esl_signingstatus", pre: SignerImage, post: SignerImage),
            S("SignerPlugin", "Delete", "esl_signer", 10, pre: "PreImage(esl_ispackageowner,statecode,esl_packageid)"),
            S("SignerPlugin", "Delete", "esl_signer", 40, pre: "PreImage(esl_ispackageowner,statecode,esl_packageid)"),
            S("TemplateDocumentPlugin", "Delete", "esl_templatedocument", 10, pre: "PreImage(statecode,esl_templateid)"),
            S("TemplateDocumentPlugin", "Delete", "esl_templatedocument", 40, pre: "PreImage(statecode,esl_templateid)"),
            S("TemplatePlugin", "Create", "esl_template", 40, post: "PostImage"),
            S("TemplatePlugin", "SetStateDynamicEntity", "esl_template", 40),
            S("TemplatePlugin", "Delete", "esl_template", 10, pre: "PreImage(statuscode,esl_webtemplateid)"),
            S("TemplatePlugin", "Delete", "esl_template", 40, pre: "PreImage(statuscode,esl_webtemplateid)"),
            S("TemplateSignerPlugin", "Delete", "esl_templatesigner", 10, pre: "PreImage(esl_ispackageowner,statecode,esl_templateid)"),
            S("TemplateSignerPlugin", "Delete", "esl_templatesigner", 40, pre: "PreImage(esl_ispackageowner,statecode,esl_templateid)"),
        };

        static Step S(string plugin, string message, string entity, int stage, string filter = null, string pre = null, string post = null) => new Step
        {
            Plugin = plugin, Message = message, Entity = entity, Stage = stage, Filter = filter?.Split(','),
            Pre = Image(pre), PreColumns = Columns(pre), Post = Image(post), PostColumns = Columns(post)
        };

        static string Image(string spec) => spec?.Split('(')[0];

        static string[] Columns(string spec) => spec != null && spec.Contains("(") ? spec.Split('(')[1].TrimEnd(')').Split(',') : null;
    }

    sealed class Step
    {
        public string Plugin, Message, Entity, Pre, Post;
        public string[] Filter, PreColumns, PostColumns;
        public int Stage;
        Type type;
        IPlugin instance;

        public Step For(Type plugin)
        {
            var s = (Step)MemberwiseClone();
            s.type = plugin;
            return s;
        }

        /// <summary>One instance per step, made when the step first runs (a failing constructor fails that operation).</summary>
        public IPlugin Instance
        {
            get
            {
                try { return instance ?? (instance = (IPlugin)Activator.CreateInstance(type)); }
                catch (TargetInvocationException e) { throw e.InnerException; }
            }
        }

        /// <summary>
        /// Filtering attributes are checked for any message whose input holds a Target entity,
        /// while Dynamics CRM applies them only to Update. A step with a filter still runs when
        /// there is no Target entity.
        /// </summary>
        public bool Runs(string message, string entity, Entity target) =>
            Message == message && (Entity == "" || Entity == entity) && (Filter == null || target == null || Filter.Any(target.Contains));
    }
}
