using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using MobileUI;

namespace IFCApplication
{
	/// <summary>
	/// Summary description for ScriptsScreen.
	/// </summary>
	public class ScriptsScreen : HalfScreenControl, IItemDraw
	{
		private FluidPagedList scriptList;		
		private FluidButton backButton;
		private FluidButton addScriptButton;
		private FluidButton synchronizeButton;
		private FluidLabel labelMessage;
		private FluidLabel fluidLabel1;
		private ScreenStates lastState;

		private StringFormat scriptNameFormat;

		public ScriptsScreen()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			this.scriptNameFormat = new StringFormat();
			this.scriptNameFormat.Alignment = StringAlignment.Near;
			this.scriptNameFormat.LineAlignment = StringAlignment.Near;

			scriptList.Drawer = this;
			scriptList.ItemClicked += new ItemClickEventHandler(scriptList_ItemClicked);
		}

		private void scriptList_ItemClicked(object sender, ItemClickArgs e)
		{		
			context["EditScript"] = e.Data;
			if(lastState == ScreenStates.ManageScripts)
			{
				context.Executor.QueueEvent(GUIEvents.EditScript);
			}
			else if(lastState == ScreenStates.AddScripts)
			{				
				context.Executor.QueueEvent(GUIEvents.AddScript);				
			}			
			else if (lastState == ScreenStates.CopyScripts)
			{				
				context.Executor.QueueEvent(GUIEvents.CopyScript);				
			}	
		}

		public override void UpdateScreen(bool isSwitching)
		{
			base.UpdateScreen (isSwitching);
			if(isSwitching || lastState != context.ScreenState)			
			{
				lastState = context.ScreenState;
				if(lastState == ScreenStates.ManageScripts)	
				{
					labelMessage.Text = "Scripts installed - select a script to view or delete it";
					synchronizeButton.Visible = true;
					addScriptButton.Visible = true;
					synchronizeButton.Text = "Copy Scripts to USB Key";

					this.scriptList.Items.Clear();
					foreach(Script script in context.ScriptManager.Scripts)
					{
						if(!script.Hidden || context.CurrentUser.IsTechnicalSupport)
							this.scriptList.Items.Add(script);
					}
					this.scriptList.UpdateItems();			
				}	
				else if(lastState == ScreenStates.AddScripts)	
				{
					labelMessage.Text = "Scripts on USB key - select one to add it";
					synchronizeButton.Visible = true;
					synchronizeButton.Text = "Add All Scripts from USB key";
					addScriptButton.Visible = false;
					this.scriptList.Items.Clear();
					this.scriptList.Items.AddRange(((List<Script>)context["ScriptList"]).ToArray());
					this.scriptList.UpdateItems();			
				}			
				else if(lastState == ScreenStates.CopyScripts)
				{					
					labelMessage.Text = "Scripts installed - select one to copy to the USB key";
					synchronizeButton.Visible = true;
					synchronizeButton.Text = "Copy All Scripts To USB key";
					addScriptButton.Visible = false;
					this.scriptList.Items.Clear();
					this.scriptList.Items.AddRange(context.ScriptManager.Scripts.ToArray());
					this.scriptList.UpdateItems();			
				}
			}
		}
		

		private void backButton_Click(object sender, EventArgs e)
		{
			context.Executor.QueueEvent(GUIEvents.Cancel);
		}

		private void synchronizeButton_Click(object sender, EventArgs e)
		{		
			if(lastState == ScreenStates.ManageScripts)
			{
				if(!context.ScriptManager.SearchOnlyForThumbdrive())
				{
					context.LastErrorTitle = "USB key not found";
					context.LastError = "USB key was not found\nVerify the USB key is properly formatted and inserted";
					context.Executor.QueueEvent(GUIEvents.ScriptIOError);
					return;			
				}		
				if(context.ScriptManager.Scripts.Count == 0)
				{
					context.LastErrorTitle = "No script found";
					context.LastError = "The local machine does not contain any script files";
					context.Executor.QueueEvent(GUIEvents.ScriptIOError);
					return;			
				}		

				context.Executor.QueueEvent(GUIEvents.CopyScriptsToThumbdrive);
			}
			else if(lastState == ScreenStates.CopyScripts || lastState == ScreenStates.AddScripts)
			{
				List<ScriptSyncStep> steps = new List<ScriptSyncStep>();
				List<Script> scriptsOnExternalDevice = context.ScriptManager.SearchForScriptsOnThumbdrive();
						
				if(scriptsOnExternalDevice == null)
				{
					this.context.LastErrorTitle = "USB Key Error";
					this.context.LastError = "There was an error while accessing the USB key\n Verify the thumbdrive is properly formatted and inserted";
					this.context.Executor.QueueEvent(GUIEvents.ScriptIOError);
					return;
				}

				Script localScript;

				if(lastState == ScreenStates.AddScripts)
				{
					context["SynchronizationDirection"] = SynchronizationDirection.FromThumbDrive;
					foreach(Script external in scriptsOnExternalDevice)
					{
						localScript = context.ScriptManager.Scripts.Find(s => s.Name.Trim() == external.Name.Trim());
						if(localScript == null || (localScript != null && localScript.ModifiedDateTime < external.ModifiedDateTime))
						{
							ScriptSyncStep step = new ScriptSyncStep();
							step.Direction = SynchronizationDirection.FromThumbDrive;
							step.ExternalScript = external;
							step.LocalScript = localScript;
							step.Ask = localScript != null;
							step.WillOverwrite = localScript != null;
							step.ExternalScriptDateTime = external.ModifiedDateTime;
							if(localScript != null)
								step.LocalScriptDateTime = localScript.ModifiedDateTime;
							steps.Add(step);
						}
					}
				}
				if(this.lastState == ScreenStates.CopyScripts)
				{
					context["SynchronizationDirection"] = SynchronizationDirection.ToThumbDrive;
					foreach(Script local in context.ScriptManager.Scripts)
					{
						Script externalScript = scriptsOnExternalDevice.Find(s => s.Name.Trim() == local.Name.Trim());

						if(externalScript == null || (externalScript != null && externalScript.ModifiedDateTime < local.ModifiedDateTime))
						{				
							ScriptSyncStep step = new ScriptSyncStep();
							step.Direction = SynchronizationDirection.ToThumbDrive;
							step.ExternalScript = externalScript;
							step.LocalScript = local;
							step.Ask = externalScript != null;
							step.WillOverwrite = externalScript != null;
							step.LocalScriptDateTime = local.ModifiedDateTime;
							if(externalScript != null)
								step.ExternalScriptDateTime = externalScript.ModifiedDateTime;
							steps.Add(step);
						}
					}
				}
				context["SynchronizationSteps"] = steps;
				context["DoNotAskOverwrite"] = false;
				if(steps.Count == 0)
				{
					if(lastState == ScreenStates.CopyScripts)
						context["InfoMessage"] = "There is no scripts to copy to the USB key";
					else
						context["InfoMessage"] = "There is no scripts to add from the USB key";
					context.Executor.QueueEvent(GUIEvents.AllScriptSynchronized);
					return;														
				}
				context.Executor.QueueEvent(GUIEvents.SynchronizeScript);
			}
		}

		private void addScriptButton_Click(object sender, EventArgs e)
		{			
			if(!context.ScriptManager.SearchForThumbdrive())
			{
				context.LastErrorTitle = "USB key not found";
				context.LastError = "USB key was not found or does not contain a '\\Scripts' directory";
				context.Executor.QueueEvent(GUIEvents.ScriptIOError);
				return;			
			}		
			List<Script> scripts = context.ScriptManager.SearchForScriptsOnThumbdrive();
			if(scripts == null)
			{
				context.LastErrorTitle = "System error";
				context.LastError = "Unable to read files from '\\Scripts' directory on thumbdrive";
				context.Executor.QueueEvent(GUIEvents.ScriptIOError);
				return;			
			}	
			if(scripts.Count == 0)
			{
				context.LastErrorTitle = "No script found";
				context.LastError = "The '\\Scripts' directory on USB key does not contain any script files";
				context.Executor.QueueEvent(GUIEvents.ScriptIOError);
				return;			
			}	
			context["ScriptList"] = scripts;
			context.Executor.QueueEvent(GUIEvents.AddScriptsFromThumbdrive);
		}

		public void DrawItem(System.Drawing.Graphics g, int width, int height, object data)
		{
			Script script = data as Script;
			if(script != null)
			{
				Resources.DrawScaledGraphicalItem(GraphicalItemType.ListItemSelectable, 0, g, new System.Drawing.Rectangle(0, 0, width, height));
				Resources.DrawString(this, g, script.Name.ToString(), scriptList.Font, Resources.Brush(Resources.BrushNames.Black), new System.Drawing.RectangleF(24, 24, width - 48, 25), this.scriptNameFormat);				
			}
		}

		#region Designer Construction

		private System.ComponentModel.Container components = null;
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.scriptList = new FluidPagedList();
			this.backButton = new FluidButton();
			this.addScriptButton = new FluidButton();
			this.synchronizeButton = new FluidButton();
			this.labelMessage = new MobileUI.FluidLabel();
			this.fluidLabel1 = new MobileUI.FluidLabel();
			this.SuspendLayout();
			// 
			// scriptList
			// 
			this.scriptList.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(88)), ((System.Byte)(164)));
			this.scriptList.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.scriptList.GridSize = new System.Drawing.Size(2, 2);
			this.scriptList.Location = new System.Drawing.Point(0, 40);
			this.scriptList.Name = "scriptList";
			this.scriptList.Size = new System.Drawing.Size(640, 190);
			this.scriptList.Spacer = 4;
			this.scriptList.TabIndex = 0;
			// 
			// backButton
			// 
			this.backButton.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
			this.backButton.Location = new System.Drawing.Point(3, 302);
			this.backButton.Name = "backButton";
			this.backButton.Size = new System.Drawing.Size(200, 100);
			this.backButton.TabIndex = 1;
			this.backButton.Text = "BACK";
			this.backButton.Click += new System.EventHandler(this.backButton_Click);
			// 
			// addScriptButton
			// 
			this.addScriptButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.addScriptButton.Location = new System.Drawing.Point(287, 231);
			this.addScriptButton.Name = "addScriptButton";
			this.addScriptButton.Size = new System.Drawing.Size(350, 85);
			this.addScriptButton.TabIndex = 1;
			this.addScriptButton.Text = "Add Scripts from USB Key";
			this.addScriptButton.Click += new System.EventHandler(this.addScriptButton_Click);
			// 
			// synchronizeButton
			// 
			this.synchronizeButton.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
			this.synchronizeButton.Location = new System.Drawing.Point(287, 320);
			this.synchronizeButton.Name = "synchronizeButton";
			this.synchronizeButton.Size = new System.Drawing.Size(350, 85);
			this.synchronizeButton.TabIndex = 1;
			this.synchronizeButton.Text = "Copy Scripts to USB Key";
			this.synchronizeButton.Click += new System.EventHandler(this.synchronizeButton_Click);
			// 
			// labelMessage
			// 
			this.labelMessage.BackColor = System.Drawing.Color.White;
			this.labelMessage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.labelMessage.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.labelMessage.Location = new System.Drawing.Point(3, 4);
			this.labelMessage.Name = "labelMessage";
			this.labelMessage.Size = new System.Drawing.Size(634, 30);
			this.labelMessage.TabIndex = 2;
			this.labelMessage.Text = "Select a script to view it or delete it";
			this.labelMessage.VerticalAlignment = System.Drawing.StringAlignment.Center;
			// 
			// fluidLabel1
			// 
			this.fluidLabel1.BackColor = System.Drawing.Color.White;
			this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
			this.fluidLabel1.Location = new System.Drawing.Point(3, 4);
			this.fluidLabel1.Name = "fluidLabel1";
			this.fluidLabel1.Size = new System.Drawing.Size(634, 30);
			this.fluidLabel1.TabIndex = 2;
			this.fluidLabel1.Text = "Select a script to view it or delete it";
			this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
			// 
			// ScriptsScreen
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.labelMessage);
			this.Controls.Add(this.synchronizeButton);
			this.Controls.Add(this.addScriptButton);
			this.Controls.Add(this.backButton);
			this.Controls.Add(this.scriptList);
			this.Name = "ScriptsScreen";
			this.Size = new System.Drawing.Size(640, 405);
			this.ResumeLayout(false);

		}
		#endregion
	}
}	
