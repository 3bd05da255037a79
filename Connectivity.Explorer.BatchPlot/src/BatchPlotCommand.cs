/*
 * Opens the batch plot tool, either empty or preloaded with the current selection. OnExecute first
 * requires an installed printer, then turns each plotable selected object into a PlotSource and
 * passes the list to the app. OnUpdate decides from the selection and the sign-in state whether
 * the command can run.
 */
using System;
using Connectivity.Explorer.Framework;
using System.Windows.Forms;

using Connectivity.Explorer.Document;
using Connectivity.Common.BatchPlot;
using System.Collections.Generic;

namespace Connectivity.Explorer.BatchPlot
{
	public class BatchPlotCommand : ExplorerCommand
	{

		public BatchPlotCommand() {}
		public const string BATCH_PLOT_CONFIRM_NEWER_FILEVERSION_PROMPT_KEY = "plotConfirmNewerFileVersion";
		public override void OnExecute(ExplorerCommandContext context)
		{
			if( !PrinterUtil.IsPrinterInstalled() )
			{
				Autodesk.DataManagement.Client.Framework.Forms.Library.ShowError(Properties.Resources.NoDeviceInstalled, BatchPlotApp.Instance.DialogTitleText);
				return;
			}

			ExplorerSelectionSet selectionSet = context.CurrentSelectionSet;

			if((selectionSet == null || selectionSet.Objects.Count == 0) )
			{
				// when running from the global command, do not check if vault is selected, we have a login
				BatchPlotApp.Instance.Run();
			}
			else
			{
				List<PlotSource> sources = new List<PlotSource>();
				foreach(Object o in selectionSet.Objects)
				{
					// Folders are skipped even when they are plotable, so only non-folder objects
					// become sources.
					if (o is IPlotable && !(o is DocFolder))
					{
						FileExplorerObject feo = o as FileExplorerObject;
						if (feo != null)
						{
							// The selected version is replaced by the latest version with the same
							// master id, so the source is built from the newest file rather than
							// the version that was shown.
							feo = new FileExplorerObject(VaultUtils.DocumentService.GetLatestFileByMasterId(feo.File.MasterId));
							PlotSource src = UIUtil.SetPlotSource(feo, false, false, false);
							sources.Add(src);
						}
						else
						{
							PlotSource src = UIUtil.SetPlotSource(o as IPlotable, false, false, false);
							sources.Add(src);	
						}
					}
				}

				// If nothing in the selection qualified, the app still opens, just without
				// preloaded sources.
				if(sources.Count > 0)
				{
					((ProductstreamBatchPlotApp)BatchPlotApp.Instance).Run(sources);
				}
				else
				{
					BatchPlotApp.Instance.Run();
				}
			}

			return;
		}

		public override void OnUpdate(ExplorerCommandContext context, ref CommandState commandState)
		{
			commandState.Visible = true;

			// When the current selection is the preview or view selection set, enablement follows
			// its contents; otherwise only sign-in counts.
			if(context.CurrentSelectionSet == context.PreviewSelectionSet || 
				context.CurrentSelectionSet == context.ViewSelectionSet)
			{
				if(context.CurrentSelectionSet != null && context.CurrentSelectionSet.Objects != null && context.CurrentSelectionSet.Objects.Count > 0)
				{
					// Only the first object is tested for IPlotable; the rest are covered by the
					// IsHomogenous check.
					commandState.Enabled = (context.CurrentSelectionSet.Objects[0] is IPlotable) && context.CurrentSelectionSet.IsHomogenous();
				}
				else
				{
					// global command Batc Plot List
					commandState.Enabled = BatchPlotApp.Instance.IsSignedIn;
				}

			}
			else
			{
				commandState.Enabled = BatchPlotApp.Instance.IsSignedIn;
			}
		}
	}
}
