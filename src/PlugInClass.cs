/*
 * Hosts a full-screen configuration page that lists scheduler actions fetched from a remote
 * scheduler service and lets the user edit and save them. The constructor loads the remoting
 * configuration, OnConnection hands the host model to MessageHelper, and Show triggers a refresh
 * that rebuilds the tree from the service. Selecting the root or a category node fills the
 * description list with that node's children. Selecting an action node shows the control from that
 * action's configuration interface, which is created on first use and cached on the action data.
 * Apply passes the edited action back to the service and reports the outcome as an info message.
 */
using System;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;

using BelneVel.PlugIn;
using BelneVel.KRCModel;
using BelneVel.KRCModel.Messages;
using BelneVel.KRCModel.Commands;

using BelneVel.WNS_SchedulerRemoting;

namespace BelneVel.SchedulerConfiguration
{
	/// <summary>
	/// Configuration-PlugIn for WNS-Scheduler
	/// </summary>
	[PlugInPlacement(DispPlacement.Root, DisplayMode = DispMode.FullScreen, CommandBarMode = CmdBarMode.HMIOnly)]
	public class SchedulerConfiguration : PlugInBase, IPlugIn
	{
		#region Attributes
		// Pointer to root-node of tree
		private TreeNode nodeTimeActions;
		/// <summary>
		/// The root and category nodes are recreated on each refresh; AfterSelect compares the
		/// selected node against them by reference to tell them apart from action nodes.
		/// </summary>
		private TreeNode nodeConditionalActions;
		private TreeNode nodeRoot;
		private TreeView treeViewActions;
		private Panel configContainer;
		private Splitter splitter1;
		#endregion

		/// <summary>
		/// Remoting proxy found in FillTreeWithActions; used both to read the actions and to store
		/// changed ones.
		/// </summary>
		private ISchedulerService schedulerServiceInterface;
		private ListView descriptionList;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.ColumnHeader columnHeaderDescription;

		/// <summary>
		/// Last list returned by the service; each shown entry is also held as the Tag of its tree
		/// node.
		/// </summary>
		private SchedulerActionConfigurationData[] actions = null;

		protected static Control activeControl;

		#region Constructor, destructor, init
		/// <summary>
		/// Constructor of the configuration plugin
		/// </summary>
		public SchedulerConfiguration(DispMode DispMode, CmdBarMode CommandBarMode):base(DispMode, CommandBarMode)
		{
			InitializeComponent();

			// Container for dynamical displayed information 
			configContainer.BringToFront();

			// Map command to handler
			SetCommandMap(new CommandItem[] 
				{new CommandItem(Commands.Refresh, new CommandItem.CommandDelegate(RefreshCommandHandler)),
				 new CommandItem(Commands.TabForward, new CommandItem.CommandDelegate(NextCtrlCommandHandler))}); 

			try
			{
				// Any failure to load the file is swallowed, so the plug-in is still constructed;
				// FillTreeWithActions then searches whatever client types are registered.
				RemotingConfiguration.Configure("SchedulerRemotingConfiguration.config");
			}
			catch(Exception)
			{
			}

		}

		//
		// Wird von KRCModel vor dem Showen aufgerufen.
		//
		protected override void OnConnection()
		{
			// From here on, MessageHelper and GetTranslatedString can reach the model; before
			// this, translations fall back to their keys.
			base.OnConnection ();
			
			// Pass model to message helper
			MessageHelper.krcModel = this.krcModel;
		}


		//
		// Wird von KRCModel nach dem Laden durch PlugInManager gerufen
		//
		public override void Show( object[] parameter )
		{
			RefreshCommandHandler(null);
		}

		//
		// Wird von KRCModel als letzes gerufen.
		//
		protected override void OnDisconnection ()
		{
			base.OnDisconnection ();

		}

		// Tab to next control
		private void NextCtrlCommandHandler(object[] args)
		{
			SendKeys.Send("{TAB}");
		}

		// Refresh menu handler
		private void RefreshCommandHandler(object[] args)
		{
			FillTreeWithActions();
			if (nodeTimeActions.Nodes.Count + nodeConditionalActions.Nodes.Count == 0)
			{
				MessageHelper.SendInfo(Messages.MsgErrorNoActions, new string[]{}, new bool[]{});
			}
			// Show and SetUIStrings pass null, so they refresh without moving focus to the tree.
			if (args != null)
			{
				this.treeViewActions.Focus();
			}
			treeViewActions.SelectedNode = nodeRoot;
			// The handler reads SelectedNode, so the root is selected first; the direct call then
			// refills the description list with the root's category rows.
			treeViewActions_AfterSelect(this, new TreeViewEventArgs(nodeRoot, TreeViewAction.Expand));
		}
		#endregion

		// Change an scheduler action
		private bool ChangeAction(ref SchedulerActionConfigurationData currentAction)
		{
			// Returns false without posting any message when there is no action or no
			// configuration interface.
			if (currentAction == null)
			{
				return false;
			}

			if (currentAction.ConfigurationInterface == null)
			{
				return false;
			}

			// Default outcome, which is reported if Accept or the service call throws.
			Messages infoMessage = Messages.MsgErrorUnkByConfig;

			bool retVal = false;
			try
			{
				// Accept may replace the action through the ref parameter; only an accepted action
				// is sent to the service.
				if (currentAction.ConfigurationInterface.Accept(ref currentAction))
				{
					schedulerServiceInterface.ChangeAction(currentAction);
					infoMessage = Messages.MsgActionConfigured;
					retVal = true;
				}
				else
				{
					infoMessage = Messages.MsgErrorInConfigData;
				}
			}
			catch (Exception)
			{
				infoMessage = Messages.MsgErrorUnkByConfig;
				retVal = false;
			}

			// Every path past the null checks posts exactly one info message naming the action,
			// with the name marked for translation.
			MessageHelper.SendInfo(infoMessage, 
				new string[] {currentAction.ActionName}, 
				new bool[] {true});

			return retVal;
		}

		#region Tree-construction routines
		// Fill client data tree
		private void FillTreeWithActions()
		{
			try
			{
				// HACK to get the correct remoting connection - there seems to be a bug with the registration of the wellknown client objects 
				foreach (WellKnownClientTypeEntry wkcte in RemotingConfiguration.GetRegisteredWellKnownClientTypes())
				{
					// Takes the first registered client type whose object type is
					// ISchedulerService and builds a proxy for its URL; if none matches, the
					// previous proxy is kept.
					if (wkcte.ObjectType != null)
					{
						if (wkcte.ObjectType.Equals(typeof(ISchedulerService)))
						{
							this.schedulerServiceInterface = (ISchedulerService)Activator.GetObject(typeof(ISchedulerService), wkcte.ObjectUrl );
							break;
						}
					}
				}

				// Remove all nodes from tree
                treeViewActions.Nodes.Clear();

				this.nodeTimeActions = new TreeNode(GetTranslatedString(Constants.NodeTimeActionsName));
				this.nodeConditionalActions = new TreeNode(GetTranslatedString(Constants.NodeConditionalActionsName));

				// If the call throws, the catch skips the loop and both categories stay empty.
				this.actions = schedulerServiceInterface.GetActions();
				foreach(SchedulerActionConfigurationData action in actions)
				{
					TreeNode newNode = new TreeNode(GetTranslatedString(action.ActionName));
					newNode.Tag = action;

					// Only Conditional and Base actions get a node; actions of any other type stay
					// in the array but are not shown.
					switch(action.ActionType)
					{
						case SchedulerActionType.Conditional:
							this.nodeConditionalActions.Nodes.Add(newNode);
							break;
						case SchedulerActionType.Base:
							this.nodeTimeActions.Nodes.Add(newNode);
							
							break;
					}
				}
			}
			catch(Exception)
			{
			}

			// Create root of tree
			this.nodeRoot = new TreeNode(GetTranslatedString(Constants.RootNodeName),
				new TreeNode[]{nodeTimeActions, nodeConditionalActions});

			// Add actions to tree node
			this.treeViewActions.Nodes.AddRange(new TreeNode[] {this.nodeRoot});
		}

		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.treeViewActions = new System.Windows.Forms.TreeView();
			this.configContainer = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.descriptionList = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
			this.configContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// treeViewActions
			// 
			this.treeViewActions.Dock = System.Windows.Forms.DockStyle.Left;
			this.treeViewActions.HideSelection = false;
			this.treeViewActions.ImageIndex = -1;
			this.treeViewActions.Indent = 19;
			this.treeViewActions.Name = "treeViewActions";
			this.treeViewActions.SelectedImageIndex = -1;
			this.treeViewActions.Size = new System.Drawing.Size(200, 360);
			this.treeViewActions.TabIndex = 1;
			this.treeViewActions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewActions_KeyDown);
			this.treeViewActions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewActions_AfterSelect);
			// 
			// configContainer
			// 
			this.configContainer.BackColor = System.Drawing.Color.LemonChiffon;
			this.configContainer.Controls.AddRange(new System.Windows.Forms.Control[] {
																																									this.descriptionList});
			this.configContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.configContainer.Location = new System.Drawing.Point(201, 0);
			this.configContainer.Name = "configContainer";
			this.configContainer.Size = new System.Drawing.Size(399, 360);
			this.configContainer.TabIndex = 2;
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.SystemColors.WindowFrame;
			this.splitter1.Location = new System.Drawing.Point(200, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(1, 360);
			this.splitter1.TabIndex = 2;
			this.splitter1.TabStop = false;
			// 
			// descriptionList
			// 
			this.descriptionList.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.descriptionList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																											this.columnHeaderName,
																																											this.columnHeaderType,
																																											this.columnHeaderDescription});
			this.descriptionList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.descriptionList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.descriptionList.HideSelection = false;
			this.descriptionList.MultiSelect = false;
			this.descriptionList.Name = "descriptionList";
			this.descriptionList.Size = new System.Drawing.Size(399, 360);
			this.descriptionList.TabIndex = 3;
			this.descriptionList.View = System.Windows.Forms.View.Details;
			this.descriptionList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.descriptionList_KeyDown);
			this.descriptionList.SizeChanged += new System.EventHandler(this.descriptionList_SizeChanged);
			this.descriptionList.DoubleClick += new System.EventHandler(this.descriptionList_DoubleClick);
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Width = 120;
			// 
			// columnHeaderType
			// 
			this.columnHeaderType.Width = 70;
			// 
			// columnHeaderDescription
			// 
			this.columnHeaderDescription.Width = 350;
			// 
			// SchedulerConfiguration
			// 
			this.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																																	this.configContainer,
																																	this.splitter1,
																																	this.treeViewActions});
			this.Name = "SchedulerConfiguration";
			this.Size = new System.Drawing.Size(600, 360);
			this.configContainer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private ISchedulerActionConfigurationInterface GetSchedulerActionConfigurationInterface(SchedulerActionConfigurationData actionConfigurationData)
		{
			// Prefers the interface supplied by the action's own assembly; any failure there
			// yields null and falls through to the default below.
			ISchedulerActionConfigurationInterface returnValue =
				TryToGetConfigurationInterfaceFromAssembly(actionConfigurationData.ActionAssemblyName, actionConfigurationData.ActionTypeName) ;

			if (returnValue != null)
			{
				return returnValue;
			}

			// Base and every other type share the time-action configuration.
			switch (actionConfigurationData.ActionType)
			{
				case SchedulerActionType.Base:
				default:
					return new TimeActionConfiguration(actionConfigurationData);
			}
		}

		private ISchedulerActionConfigurationInterface TryToGetConfigurationInterfaceFromAssembly(string assemblyName, string typeName)
		{
			try
			{
				Assembly testAssembly = Assembly.LoadFrom(assemblyName);

				if (testAssembly == null)
				{
					return null;
				}

				// With throwOnError set to true, an unknown type throws and ends in the catch
				// instead of reaching the null check.
				Type actionType = testAssembly.GetType(typeName, true, false);

				if (actionType == null)
				{
					return null;
				}

				// The interface is matched by name, ignoring case.
				if (actionType.GetInterface("ISchedulerActionInterface", true) == null)
				{
					return null;
				}

				// Needs a public parameterless constructor; without one GetConstructor returns
				// null, Invoke then throws, and the catch returns null.
				ConstructorInfo constructorInfo = actionType.GetConstructor(Type.EmptyTypes);
				return ((ISchedulerActionInterface)constructorInfo.Invoke(null)).GetConfigurationInterface();
			}
			catch (Exception)
			{
				return null;
			}
		}

		#region Tree event handlers
		// Tree selection changed
		private void treeViewActions_AfterSelect(object sender, TreeViewEventArgs e)
		{
			TreeNode currentTreeNode = treeViewActions.SelectedNode;

			// If an control is existing, unselect and disable it
			if (this.configContainer.Controls.Count > 0)
			{
				// BringToFront moves a control to index 0, so this is the page shown most
				// recently; it is disabled and removed from tabbing rather than taken out of the
				// container.
				Control lastControl = this.configContainer.Controls[0];
				lastControl.Enabled = false;
				lastControl.TabStop = false; // No tab in unvisible controls
			}

			// No node selected
			if (currentTreeNode == null)
			{
				this.descriptionList.Items.Clear();
				ListViewItem newNode = new ListViewItem(GetTranslatedString(Constants.NoActionsDefined));
				newNode.Tag = null;
				newNode.Selected = true;
				this.descriptionList.Items.Add(newNode);
				descriptionList.Items[0].Selected = true;
				descriptionList.TabStop = true;
        this.descriptionList.Enabled = true;
				descriptionList.BringToFront();
				return;
			}

			// For the root, the children are the two untagged category nodes, so each row shows
			// the category name in both the name and description columns, with the root name as
			// its type.
			if (currentTreeNode == nodeConditionalActions ||
				  currentTreeNode == nodeTimeActions ||
				  currentTreeNode == nodeRoot)
			{
				this.descriptionList.Items.Clear();

				// List the actions in the list
				foreach (TreeNode actionNode in currentTreeNode.Nodes)
				{
					ListViewItem tempViewItem;
					SchedulerActionConfigurationData currentActionConfiguration = actionNode.Tag as SchedulerActionConfigurationData;

					if (currentActionConfiguration == null)
					{
						tempViewItem = new ListViewItem(new string[]{actionNode.Text, currentTreeNode.Text, actionNode.Text});
					}
					else
					{
						tempViewItem = new ListViewItem(new string[]{actionNode.Text, currentTreeNode.Text, GetTranslatedString(currentActionConfiguration.ActionDescription)});
					}

					tempViewItem.Tag = actionNode;
					this.descriptionList.Items.Add(tempViewItem);
				}

				// This placeholder row has no Tag, unlike the action rows, whose Tag is their tree
				// node.
				if (this.descriptionList.Items.Count == 0)
				{
					this.descriptionList.Items.Add(GetTranslatedString(Constants.NoActionsDefined));
				}

				descriptionList.Items[0].Selected = true;
				descriptionList.TabStop=true;
				descriptionList.Enabled = true;
				descriptionList.BringToFront();
				return;
			}

			// An action node carries its configuration data as its Tag, set in
			// FillTreeWithActions.
			SchedulerActionConfigurationData sactionData = e.Node.Tag as SchedulerActionConfigurationData;

			if (sactionData == null)
			{
				configContainer.Text = GetTranslatedString("ErrorNoActionAssociated");
				return;
			}
			
			// The interface is created once and stored on the action data, so later selections
			// reuse it.
			if (sactionData.ConfigurationInterface==null)
		  {
		   	sactionData.ConfigurationInterface = GetSchedulerActionConfigurationInterface(sactionData);
			}

			// Get control and display it

			Control tempConfigControl = sactionData.ConfigurationInterface.GetNextPage(true, ref sactionData);

			// The page control is added on every selection and brought to the front so that it
			// covers the description list.
			this.configContainer.Controls.Add(tempConfigControl);
			tempConfigControl.Dock = DockStyle.Fill;
			tempConfigControl.TabStop = true; // Allow tab stop
			tempConfigControl.Enabled = true;
			tempConfigControl.BringToFront();
		}

		private void descriptionList_SizeChanged(object sender, System.EventArgs e)
		{
			this.descriptionList.BeginUpdate();
			// The description column takes the remaining width: a 399-pixel list gives 399 - (120
			// + 70) - 3 = 206.
			this.columnHeaderDescription.Width = this.descriptionList.Width - (this.columnHeaderName.Width + this.columnHeaderType.Width) - 3;
			this.descriptionList.EndUpdate();
		}

		// Select node in description list
		private void descriptionList_DoubleClick(object sender, System.EventArgs e)
		{
			if (this.descriptionList.SelectedItems.Count == 0)
			{
				return;
			}

			ListViewItem selectedItem = this.descriptionList.SelectedItems[0];
			if (selectedItem == null)
			{
				return;
			}

			// The Tag holds the tree node, so selecting it fires AfterSelect and drills into that
			// category or action.
			treeViewActions.SelectedNode = (TreeNode)selectedItem.Tag;
		}

		// Apply changes
		protected override void OnApply()
		{
			TreeNode currentTreeNode = treeViewActions.SelectedNode;
			if (currentTreeNode == null) return;

			// Root and category nodes have no action Tag and go straight to the base apply.
			SchedulerActionConfigurationData currentActionData = currentTreeNode.Tag as SchedulerActionConfigurationData;
			// Node is no action... 
			if (currentActionData == null)
			{
				base.OnApply();
				return;
			}
			
			// Without a configuration interface, neither the change nor the base apply runs.
			if (currentActionData.ConfigurationInterface == null)
			{
				return;
			}

			ChangeAction(ref currentActionData);

			base.OnApply();
		}

		// Accept current data
		protected override void OnAccept()
		{
		}

		// Select next control tab...
		private void treeViewActions_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Arrow right...
			if (e.KeyCode != Keys.Right) return;
			// The right arrow moves focus forward only from a leaf; nodes with children keep the
			// tree's usual handling.
			TreeNode selectedNode = this.treeViewActions.SelectedNode;
			// If the selection is in treeview...
			if (selectedNode == null) return;
			if (selectedNode.Nodes.Count != 0) return;
			e.Handled = base.SelectNextControl(this.treeViewActions, true, true, true, true);
		}

		// Unselect list...
		private void descriptionList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Arrow left...
			if (e.KeyCode != Keys.Left) return;
			// The left arrow moves focus back, with wrapping, to the previous tab stop.
			e.Handled = base.SelectNextControl(this.descriptionList, false, true, true, true);
		}

		#endregion

		public static string GetTranslatedString(string key)
		{
			try
			{
				// Any exception, such as a null model before OnConnection, returns the key itself,
				// so the keys double as fallback text.
				return MessageHelper.krcModel.Language.GetLanguageString(Constants.ModuleName, key);
			}
			catch
			{
				return key;
			}
		}

		public void SetUIStrings()
		{
			this.columnHeaderName.Text = GetTranslatedString("Name");
			this.columnHeaderType.Text = GetTranslatedString("Type");
			this.columnHeaderDescription.Text = GetTranslatedString("Description");

			this.Text = GetTranslatedString("PlugInName");

			// The refresh rebuilds the tree, so node names are also translated into the new
			// language.
			RefreshCommandHandler(null);
		}

		protected override void OnNewLanguage()
		{
			SetUIStrings();
			Refresh();
		}
	}



	/// <summary>
	/// Klasse für globale Konstanten
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// These values are translation keys looked up under ModuleName, not display text.
		/// </summary>
		public const string RootNodeName = "Actions";
		public const string NodeTimeActionsName = "ScheduledActions";
		public const string NodeConditionalActionsName = "ConditionalActions";
		public const string NoActionsDefined = "NoActionsDefined";

		/// <summary>
		/// Also used as the module name on every message and log entry.
		/// </summary>
		public const string ModuleName = "SchedulerConfiguration";
	}
}
