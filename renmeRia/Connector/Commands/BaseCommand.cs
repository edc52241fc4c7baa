/*
 * Base class for plugin commands. It keeps the plugin context given at construction and exposes
 * that context's organization service and a package service resolved from its container.
 * Subclasses implement Execute against the target entity.
 */
using renmeRia.Connector.Data;
using Unity;
using Microsoft.Xrm.Sdk;
using System;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;

namespace renmeRia.Connector.Commands
{
	public abstract class BaseCommand : ICommand
	{
		#region Public Constructors

		protected BaseCommand(ILocalPluginContext context)
		{
			Context = context;
		}

		#endregion Public Constructors

		#region Public Properties

		public ILocalPluginContext Context { get; }

		/// <summary>
		/// Optional response text set by a subclass or caller. PackageActionCommand returns it
		/// instead of the designer URL when it is not blank.
		/// </summary>
		public string Response { get; set; }

		public IOrganizationService OrganizationService
		{
			get { return Context.OrganizationService; }
		}

		#endregion Public Properties

		#region Public Methods

		public abstract void Execute(Entity targetEntity);

		#endregion Public Methods

		#region protected Methods

		/// <summary>
		/// Resolved from the context's container on each call; the result is not cached.
		/// </summary>
		protected IPackageService GetConnector()
		{
			return Context.Container.Resolve<IPackageService>();
		}

		/// <summary>
		/// Turns format and overflow failures into renmeRiaException carrying the offending text. A
		/// null argument is not caught here.
		/// </summary>
		protected Guid GetParameters(string param1)
		{
			try
			{
				return new Guid(param1);
			}
			catch (FormatException formatException)
			{
				throw new renmeRiaException($"Error converting GUID {param1} (Format)", formatException);
			}
			catch (OverflowException overflowException)
			{
				throw new renmeRiaException($"Error converting GUID {param1} (Overflow)", overflowException);
			}
		}

		#endregion protected Methods
	}
}
