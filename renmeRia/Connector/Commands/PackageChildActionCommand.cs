/*
 * Performs an action on one child record of a package or template, chosen by assigning delegates.
 * LoadChildren, usually one of the static loaders, supplies the parent's children, and
 * ExecuteAction performs the move, delete or reorder. Execute parses the parent id and the item id
 * from the first two parameters and runs the action. It writes OkResponse or a failure message to
 * esl_response, so failures are reported in the response rather than thrown. Move and reorder
 * share the renumbering in ExecuteReorderChildren.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Contract;
using Microsoft.Xrm.Sdk;
using renmeRia.Connector.Data;
using Template = renmeRia.Connector.Data.esl_template;
using Package = renmeRia.Connector.Data.esl_package;
using renmeRia.Connector.Extensions;

namespace renmeRia.Connector.Commands
{
    public class PackageChildActionCommand : BaseCommand
    {
        #region Constructor

        public PackageChildActionCommand(ILocalPluginContext context) : base(context) {}

	    #endregion

        #region Properties

        /// <summary>
        /// Sign of the move: 1 moves the item past its next neighbour and -1 past its previous one.
        /// A value of 2 would skip two neighbours.
        /// </summary>
        public int Direction { get; set; } = 1;

	    public string OkResponse { get; set; } = "OK";

	    public Func<ILocalPluginContext, Guid, IEnumerable<Entity>> LoadChildren { get; set; } = (c,id)=>new List<Entity>();

        public Action<PackageChildActionCommand> ExecuteAction { get; set; } = ExecuteMove;

	    protected Func<Guid, IEnumerable<Entity>> GetList;

        protected Guid PackageId { get; private set; }

        protected Guid ItemId { get; private set; }

        protected IEnumerable<Entity> ChildrenList { get; set; }

        public string CommandName { get; set; }

        public string OrderField { get; set; }

        #endregion

        #region Public methods

        public override void Execute(Entity targetEntity)
        {
            try
            {
                SetParameters(targetEntity);

                ExecuteAction(this);

                targetEntity["esl_response"] = OkResponse;
            }
            catch (Exception ex)
            {
                targetEntity["esl_response"] = "Failed to perform Action: " + ex.Message;
            }
		}
		#endregion

		#region Protected Data & Methods

		protected virtual void SetParameters(Entity target)
        {

			string param1 = "<NotSet>";
            string param2 = "<NotSet>";
            try
            {
                // A missing parameter becomes Guid.Empty instead of failing here, so any error
                // comes later from the parent lookup.
                param1 = target.GetAttributeValue<object>("esl_parameter1")as string??Guid.Empty.ToString() ;
                param2 = target.GetAttributeValue<object>("esl_parameter2") as string??Guid.Empty.ToString();
                PackageId = new Guid(param1);
                ItemId = new Guid(param2);
            }
            catch (FormatException)
            {
                throw new renmeRiaException(" Can not be deleted." + param1 + ":" + param2 + "(Bad Guid)");
            }
        }
		#endregion Protected Data & Methods

		#region Statics

		public static readonly Action<PackageChildActionCommand> ExecuteReorder = cmd =>
		{
			var children = cmd.LoadChildren(cmd.Context, cmd.PackageId);
			ExecuteReorderChildren(cmd, children);
		};

		public static readonly Action<PackageChildActionCommand, IEnumerable<Entity>> ExecuteReorderChildren = (cmd, children) =>
		{
			var field = cmd.OrderField;

			int neworder = 0;

			// Missing or null order values become 0 in memory, so they sort first and the int
			// casts below succeed.
			children.Where(d => !d.Contains(field) || d[field] == null).ToList().ForEach(d => d[field] = 0);
			// Children are renumbered 1..n in their current order, and only rows whose value
			// changes are updated. Example: orders 0, 2, 2, 5 become 1, 2, 3, 4, which updates the
			// first, third and fourth rows.
			children.OrderBy(d => d[field]).ToList().ForEach(d =>
			{
				if ((int)d[field] == ++neworder)
					return;

				d[field] = neworder;

				var upd = new Entity
				{
					Id = d.Id,
					LogicalName = d.LogicalName,
					[field] = neworder
				};

				cmd.OrganizationService.Update(upd);

			});
		};

		public static readonly Action<PackageChildActionCommand> ExecuteDelete = cmd =>
		{
			cmd.ChildrenList = cmd.LoadChildren(cmd.Context, cmd.PackageId);

			var item = cmd.ChildrenList.FirstOrDefault(d => d.Id == cmd.ItemId);


			if (item == null)
			{
				var error = "Cannot delete this record (not in children list).";

				// For these two commands, a missing item gets an owner-specific message instead of
				// the generic one.
				if (cmd.CommandName == "DeletePackageSigner" || cmd.CommandName == "DeleteTemplateSigner")
				{
					error = "Cannot delete the package/template owner";
				}

				throw new renmeRiaException(error);
			}

			cmd.Context.OrganizationService.Delete(item.LogicalName, item.Id);
		};

		public static readonly Action<PackageChildActionCommand> ExecuteMove = cmd =>
		{
			cmd.ChildrenList = cmd.LoadChildren(cmd.Context, cmd.PackageId);
			var field = cmd.OrderField;

			cmd.ChildrenList.ToList().ForEach(e =>
			{
				if (!e.Contains(field))
				{
					e[field] = 0;
				}
				// Spacing the orders by ten leaves room for an offset of eleven to pass exactly
				// one neighbour.
				e[field] = ((int)e[field]) * 10;
			});
			var item = cmd.ChildrenList.First(x => x.Id == cmd.ItemId);
			// Example: orders 1, 2, 3 become 10, 20, 30. Moving the second item with Direction 1
			// gives 31, which sorts after 30, so renumbering yields 1, 2, 3 with that item last.
			// Moving the first item up gives -1, so it stays first. First throws when the item is
			// not a child, and Execute reports that error.
			item[field] = ((int)item[field] + 11 * cmd.Direction);

			ExecuteReorderChildren(cmd, cmd.ChildrenList);
		};

		public static readonly Func<ILocalPluginContext, Guid, IEnumerable<Entity>> LoadTemplateDocuments = (context, templateId) =>
		{

			var template = context.DataContext.esl_templateSet.First(p => p.Id == templateId);

			// The relationship is loaded by name before the Documents collection is read. First
			// throws if no template has the id.
			context.DataContext.LoadProperty(template, "esl_template_document");

			return template.Documents.Cast<Entity>();
		};

		public static readonly Func<ILocalPluginContext, Guid, IEnumerable<Entity>> LoadPackageDocuments = (context, packageId) =>
		{

			var package = context.DataContext.esl_packageSet.First(p => p.Id == packageId);

			context.DataContext.LoadProperty(package, "esl_package_document");

			return package.Documents.Cast<Entity>();
		};

		
		public static readonly Func<ILocalPluginContext, Guid, IEnumerable<Entity>> LoadTemplateSigners = (context, templateId) =>
		{

			var template = context.DataContext.esl_templateSet.First(p => p.Id == templateId);

			context.DataContext.LoadProperty(template, "esl_template_signer");

			return template.Signers.Cast<Entity>();
		};

		public static readonly Func<ILocalPluginContext, Guid, IEnumerable<Entity>> LoadPackageSigners = (context, packageId) =>
		{
		    // Signers are loaded through LoadSigners with false as the second argument, unlike the
		    // named relationship loads above.
		    Package package = context.DataContext.esl_packageSet.First(p => p.Id == packageId);
			context.DataContext.LoadSigners(package, false);
			return package.Signers.Cast<Entity>();
		};

		#endregion
	}
}
