/*
 * Builds a manual-control screen from the hardware configuration and lets the user drive the
 * instrument directly. On the first ShowScreen it adds one control per regulator, pressure sensor,
 * valve, pin actuator, isolator and heater temperature sensor, and lays them out in tab panels.
 * Each control raises events back here. Read handlers query the controller and round the value.
 * Set handlers pass the control to the GUI through the context. Valve toggles are written straight
 * to hardware. Tray buttons move the pistons after interlock checks, and failures are stored in
 * the context's LastError fields before ManualControlError is queued.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IFCInterface;
using MobileUI;
using ScriptEngine;
using StateMachine;

namespace IFCApplication
{
    public class ManualControlScreen : FullScreenControl
    {
        // IFC abstraction
        IFCController cifc;

        // Is this the first time screen is shown?
        bool isFirstTime = true;

        // Lists of pressure, valve and temperature controls
        List<SingleValveControl> valveControls = new List<SingleValveControl>();
        /// <summary>
        /// Insertion order is display order: UpdateLayouts stacks these 55 px apart in list order,
        /// so the build order in ShowScreen decides what appears where.
        /// </summary>
        List<SinglePressureControl> pressureControls = new List<SinglePressureControl>();
        List<SingleTemperatureControl> temperatureControls = new List<SingleTemperatureControl>();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelPressureSystem;
        private System.Windows.Forms.Panel panelValves;
        private System.Windows.Forms.Panel panelPressures;
        /// <summary>
        /// Tab index maps to panels through SelectTab. The tab order built in PrepareDisplayItems
        /// must stay in step with the index cases there.
        /// </summary>
        private FluidTabSelector tabSelector;
        /// <summary>
        /// Placed at x=640 by the designer, just off the visible area. PrepareDisplayItems moves it
        /// to x=0 and visibility then decides whether it shows.
        /// </summary>
        private System.Windows.Forms.Panel panelTray;
        private FluidButton fluidButton1;
        private FluidButton fluidButton4;
        private FluidButton fluidButton2;
        private FluidButton fluidButtonEject;
        private FluidLabel platePresentSensorName;
        private FluidLabel fluidLabel2;
        private FluidLabel fluidLabel1;
        private FluidLabel fluidLabel3;
        private FluidLabel plateLabel;
        private FluidLabel adaptorPlateLabel;
        private FluidLabel trayPositionLabel;
        private FluidLabel trayZPositionLabel;
        private FluidLabel fluidLabel4;
        private FluidLabel orientationLabel;
        private FluidButton fluidButtonUpdateSensors;
        private FluidButton fluidButtonExitManualMode;
        /// <summary>
        /// Placed at x=1283 by the designer. It is moved to x=0 only when a heater with temperature
        /// sensors is configured; otherwise it stays off the right edge.
        /// </summary>
        private System.Windows.Forms.Panel panelTemperature;

        /// <summary>
        /// Only the designer controls are created here. Tabs and hardware controls depend on
        /// context.HardwareConfiguration and are built on the first ShowScreen.
        /// </summary>
        public ManualControlScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the tab list in the order Pressures, Valves, optional heater tab, Load &amp;
        /// Eject, then moves the panels into view. With a heater the list has four tabs and Load
        /// &amp; Eject is index 3; without one it has three and it is index 2, matching SelectTab.
        /// </summary>
        void PrepareDisplayItems()
        {
            // Keeps the total tab width at 600 either way: 3 × 200 without a heater tab, 4 × 150
            // with one. Both fit inside the 640-px selector.
            int tabItemWidth = 200;

            // adjust for tabs with temperature
            if (context.HardwareConfiguration.Heater != null && context.HardwareConfiguration.Heater.TemperatureSensors != null)
            {
                tabItemWidth = 150;
                // Narrower tabs get a 16-pt font instead of the designer's 18 pt so the labels
                // still fit.
                tabSelector.Font = new Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            }

            FluidTabItem item;

            // Pressure system
            item = new FluidTabItem();
            item.Name = "Pressures";
            item.Width = tabItemWidth;
            tabSelector.Items.Add(item);

            // Valves
            item = new FluidTabItem();
            item.Name = "Valves";
            item.Width = tabItemWidth;
            tabSelector.Items.Add(item);

            // temperature system
            if (context.HardwareConfiguration.Heater != null && context.HardwareConfiguration.Heater.TemperatureSensors != null)
            {
                item = new FluidTabItem();
                // The heater tab takes its title from the configured heater name rather than a
                // fixed string.
                item.Name = context.HardwareConfiguration.Heater.Name;
                item.Width = tabItemWidth;
                tabSelector.Items.Add(item);

                // Set up the layout for temperature
                panelTemperature.Location = new System.Drawing.Point(0, panelTemperature.Location.Y);
            }

            // load and eject
            item = new FluidTabItem();
            item.Name = "Load & Eject";
            item.Width = tabItemWidth;
            tabSelector.Items.Add(item);

            // Select first tab
            tabSelector.SelectedItem = tabSelector.Items[0];

            // Setup layout
            panelValves.Location = new System.Drawing.Point(3, 3);
            // Pressures and valves share the same area inside panelPressureSystem and are never
            // shown together. With the parent at 404 px, each is 398 px tall, leaving a 3-px
            // margin top and bottom.
            panelValves.Size = new System.Drawing.Size(634, panelPressureSystem.Height - 6);

            panelPressures.Location = new System.Drawing.Point(3, 3);
            panelPressures.Size = new System.Drawing.Size(634, panelPressureSystem.Height - 6);

            // Set up the layout for loader
            panelTray.Location = new System.Drawing.Point(0, panelTray.Location.Y);

            // Attached last so that adding items and the first selection above cannot trigger
            // SelectTab halfway through setup.
            tabSelector.SelectedItemChanged += new EventHandler(tabSelector_SelectedItemChanged);
        }

        /// <summary>
        /// Turns the selected item back into its index for SelectTab. A null selection falls back
        /// to the first tab, Pressures.
        /// </summary>
        void tabSelector_SelectedItemChanged(object sender, EventArgs e)
        {
            if (tabSelector.SelectedItem != null)
            {
                SelectTab(tabSelector.Items.IndexOf(tabSelector.SelectedItem));
            }
            else
            {
                SelectTab(0);
            }
        }

        /// <summary>
        /// The whole build runs only while isFirstTime is set. Later calls just run the base
        /// ShowScreen, so the controls, their handlers and their laid-out positions persist between
        /// visits.
        /// </summary>
        public override void ShowScreen()
        {
            base.ShowScreen();

            if (isFirstTime)
            {
                // Get low level interface
                if (context.IFC is IFCController)
                {
                    cifc = context.IFC as IFCController;
                }
                else
                {
                    cifc = null;
                }

                // Set positions on screen
                PrepareDisplayItems();

                // create new
                pressureControls.Clear();
                valveControls.Clear();
                temperatureControls.Clear();

                panelValves.Controls.Clear();
                panelPressures.Controls.Clear();
                panelTemperature.Controls.Clear();

                // Go through all regulators
                foreach (PressureRegulator regulator in context.HardwareConfiguration.MainTank.Regulators)
                {
                    // The comparison ignores case, so a regulator named "compression" or
                    // "COMPRESSION" is skipped along with all valves and isolators beneath it.
                    if (String.Compare(regulator.Name, "Compression", true) != 0)
                    {
                        // Add this regulator
                        SinglePressureControl spc = new SinglePressureControl();
                        spc.PressureName = regulator.Name;
                        spc.Sensor = regulator.Sensor;
                        spc.ReadPressure += new EventHandler(pc_ReadPressure);
                        spc.SetPressure += new EventHandler(pc_SetPressure);
                        pressureControls.Add(spc);
                        panelPressures.Controls.Add(spc);

                        // go through all valves
                        foreach (Valve valve in regulator.Valves)
                        {
                            // create control
                            SingleValveControl svc = new SingleValveControl(context);
                            // Every valve control starts Off whatever the hardware state is. The
                            // display is not read back from the controller.
                            svc.State = ValveStates.Off;
                            svc.Valve = valve;
                            svc.ValveName = valve.Name;
                            svc.StateChanged += new EventHandler(vc_StateChanged);
                            valveControls.Add(svc);
                            panelValves.Controls.Add(svc);

                            // See if there is a pin on the valve, need to create extra control if so
                            if (valve.Actuator != null)
                            {
                                svc = new SingleValveControl(context);
                                svc.ValveName = valve.Actuator.Name;
                                svc.Valve = valve.Actuator;
                                svc.State = ValveStates.Off;
                                svc.StateChanged += new EventHandler(vc_StateChanged);

                                valveControls.Add(svc);
                                panelValves.Controls.Add(svc);
                            }
                        }

                        // Now start going through all isolators
                        foreach (Isolator isolator in regulator.Isolators)
                        {
                            // create control
                            SingleValveControl svc = new SingleValveControl(context);
                            svc.ValveName = isolator.Name;
                            svc.Valve = isolator;
                            svc.State = ValveStates.Off;
                            svc.StateChanged += new EventHandler(vc_StateChanged);

                            valveControls.Add(svc);
                            panelValves.Controls.Add(svc);

                            // go through all valves and pins
                            foreach (Valve valve in isolator.Valves)
                            {
                                // create control
                                svc = new SingleValveControl(context);
                                svc.State = ValveStates.Off;
                                svc.Valve = valve;
                                svc.ValveName = valve.Name;
                                svc.StateChanged += new EventHandler(vc_StateChanged);

                                valveControls.Add(svc);
                                panelValves.Controls.Add(svc);

                                // See if there is a pin on the valve, need to create extra control if so
                                if (valve.Actuator != null)
                                {
                                    svc = new SingleValveControl(context);
                                    svc.ValveName = valve.Actuator.Name;
                                    svc.Valve = valve.Actuator;
                                    svc.State = ValveStates.Off;
                                    svc.StateChanged += new EventHandler(vc_StateChanged);

                                    valveControls.Add(svc);
                                    panelValves.Controls.Add(svc);
                                }
                            }

                            // Add pressure for isolator
                            if (isolator.Sensor != null)
                            {
                                // Isolator sensors are marked ReadOnly, yet SetPressure is still
                                // hooked, unlike the standalone sensors below.
                                SinglePressureControl ipc = new SinglePressureControl();
                                ipc.PressureName = isolator.Sensor.Name;
                                ipc.Sensor = isolator.Sensor;
                                ipc.ReadOnly = true;
                                ipc.ReadPressure += new EventHandler(pc_ReadPressure);
                                ipc.SetPressure += new EventHandler(pc_SetPressure);
                                pressureControls.Add(ipc);
                                panelPressures.Controls.Add(ipc);
                            }

                            // Continue into the next isolator layer
                            foreach (Isolator isolator2 in isolator.Isolators)
                            {
                                // create control
                                SingleValveControl svc2 = new SingleValveControl(context);
                                svc2.ValveName = isolator2.Name;
                                svc2.Valve = isolator2;
                                svc2.State = ValveStates.Off;
                                svc2.StateChanged += new EventHandler(vc_StateChanged);

                                valveControls.Add(svc2);
                                panelValves.Controls.Add(svc2);

                                // go through all valves and pins
                                foreach (Valve valve in isolator2.Valves)
                                {
                                    // create control
                                    svc = new SingleValveControl(context);
                                    svc.State = ValveStates.Off;
                                    svc.Valve = valve;
                                    svc.ValveName = valve.Name;
                                    svc.StateChanged += new EventHandler(vc_StateChanged);


                                    valveControls.Add(svc);
                                    panelValves.Controls.Add(svc);

                                    // See if there is a pin on the valve, need to create extra control if so
                                    if (valve.Actuator != null)
                                    {
                                        svc = new SingleValveControl(context);
                                        svc.ValveName = valve.Actuator.Name;
                                        svc.Valve = valve.Actuator;
                                        svc.State = ValveStates.Off;
                                        svc.StateChanged += new EventHandler(vc_StateChanged);

                                        valveControls.Add(svc);
                                        panelValves.Controls.Add(svc);
                                    }
                                }

                                // Add pressure for isolator
                                if (isolator2.Sensor != null)
                                {
                                    SinglePressureControl ipc = new SinglePressureControl();
                                    ipc.PressureName = isolator2.Sensor.Name;
                                    ipc.Sensor = isolator2.Sensor;
                                    ipc.ReadOnly = true;
                                    ipc.ReadPressure += new EventHandler(pc_ReadPressure);
                                    ipc.SetPressure += new EventHandler(pc_SetPressure);
                                    pressureControls.Add(ipc);
                                    panelPressures.Controls.Add(ipc);
                                }



                                // But not any further!
                            }
                        }
                    }
                }

                // Now put in all other pressure transducers
                foreach (PressureSensor sensor in context.HardwareConfiguration.PressureSensors)
                {
                    SinglePressureControl spc = new SinglePressureControl();
                    spc.PressureName = sensor.Name;
                    spc.Sensor = sensor;
                    spc.ReadOnly = true;
                    spc.ReadPressure += new EventHandler(pc_ReadPressure);

                    pressureControls.Add(spc);
                    panelPressures.Controls.Add(spc);
                }

                // Add main tank pressure
                {
                    SinglePressureControl spc = new SinglePressureControl();
                    spc.PressureName = context.HardwareConfiguration.MainTank.Sensor.Name;
                    spc.Sensor = context.HardwareConfiguration.MainTank.Sensor;
                    spc.ReadOnly = true;
                    spc.ReadPressure += new EventHandler(pc_ReadPressure);

                    pressureControls.Add(spc);
                    panelPressures.Controls.Add(spc);
                }

                // Add temperature sensors of the heater
                if (context.HardwareConfiguration.Heater != null && context.HardwareConfiguration.Heater.TemperatureSensors != null)
                {
                    // Heater sensors get editable controls, with both read and set hooked, and
                    // appear in their configuration order.
                    foreach (TemperatureSensor sensor in context.HardwareConfiguration.Heater.TemperatureSensors)
                    {
                        SingleTemperatureControl stc = new SingleTemperatureControl();
                        stc.TemperatureName = sensor.Name;
                        stc.Sensor = sensor;
                        stc.ReadTemperature += new EventHandler(tc_ReadTemperature);
                        stc.SetTemperature += new EventHandler(tc_SetTemperature);

                        temperatureControls.Add(stc);
                        panelTemperature.Controls.Add(stc);
                    }
                }

                // Select first tab
                tabSelector.SelectedItem = tabSelector.Items[0];
                SelectTab(0);

                // Update layouts
                UpdateLayouts();

                // Reached only after the full build succeeds.
                isFirstTime = false;
            }
        }

        /// <summary>
        /// Shows the panel for a tab index. Index 2 is the heater tab when a heater with temperature
        /// sensors is configured and the tray tab otherwise. Index 3 exists only with such a heater.
        /// Any other index changes nothing except the selection. Items[index] throws if the index is
        /// outside the tab list.
        /// </summary>
        void SelectTab(int index)
        {
            tabSelector.SelectedItem = tabSelector.Items[index];

            // Index 0 shows the pressure sub-panel inside panelPressureSystem and hides its
            // sibling valves panel and the other top-level panels.
            if (index == 0)
            {
                panelPressureSystem.Visible = true;
                panelPressures.Visible = true;
                panelValves.Visible = false;
                panelTray.Visible = false;
                panelTemperature.Visible = false;
            }
            else if (index == 1)
            {
                panelPressureSystem.Visible = true;
                panelPressures.Visible = false;
                panelValves.Visible = true;
                panelTray.Visible = false;
                panelTemperature.Visible = false;
            }
            else if (index == 2)
            {
                // The same heater test as in PrepareDisplayItems, so that index 2 means the heater
                // tab only when that tab was actually created.
                if (context.HardwareConfiguration.Heater != null && context.HardwareConfiguration.Heater.TemperatureSensors != null)
                {
                    // The pressures and valves sub-panels keep their visibility here; hiding the
                    // parent panelPressureSystem is enough to hide both.
                    panelPressureSystem.Visible = false;
                    panelTray.Visible = false;
                    panelTemperature.Visible = true;
                }
                else
                {
                    panelPressureSystem.Visible = false;
                    panelTray.Visible = true;
                    panelTemperature.Visible = false;
                }
            }
            else if (index == 3 && context.HardwareConfiguration.Heater != null && context.HardwareConfiguration.Heater.TemperatureSensors != null)
            {
                panelPressureSystem.Visible = false;
                panelTray.Visible = true;
                panelTemperature.Visible = false;
            }
        }

        /// <summary>
        /// Writes nothing to hardware. It stores the sending control under the context key
        /// "SinglePressureControl" and appends EditManualPressure, so the GUI step that handles
        /// that event must read the same key to find which control to edit.
        /// </summary>
        void pc_SetPressure(object sender, EventArgs e)
        {
            SinglePressureControl spc = sender as SinglePressureControl;
            context["SinglePressureControl"] = spc;
            context.GUI.AppendEvent(GUIEvents.EditManualPressure);

            // Entry handle in manual control GUI
        }

        /// <summary>
        /// Reads the sensor through the controller and rounds to 3 decimals with Decimal.Round's
        /// default round-half-to-even: 1.23456 gives 1.235, and 1.2345 gives 1.234.
        /// </summary>
        void pc_ReadPressure(object sender, EventArgs e)
        {
            SinglePressureControl spc = sender as SinglePressureControl;

            if (cifc != null)
            {
                try
                {
                    spc.Pressure = Decimal.Round(cifc.ReadSensor(spc.Sensor), 3);
                }
                catch (Exception ex)
                {
                    // A failed read is not rethrown. The control keeps its old value, the error
                    // details go into the context, and ManualControlError is queued for the GUI to
                    // report.
                    context.LastErrorTitle = String.Format("Unable to read pressure {0}", spc.PressureName);
                    context.LastError = "Details of error:\n" + ex.ToString();
                    context.LastException = ex;

                    context.Executor.QueueEvent(GUIEvents.ManualControlError);
                }
            }
        }

        /// <summary>
        /// Writes the control's new state to hardware by dispatching on the runtime type of its
        /// Valve: Valve to WriteValve, Isolator to WriteIsolator, PinActuator to MovePin. On means
        /// true.
        /// </summary>
        void vc_StateChanged(object sender, EventArgs e)
        {
            SingleValveControl svc = sender as SingleValveControl;

            if (cifc != null)
            {
                try
                {
                    if (svc.Valve is IFCInterface.Valve)
                    {
                        cifc.WriteValve(svc.Valve as Valve, svc.State == ValveStates.On);
                    }
                    else if (svc.Valve is IFCInterface.Isolator)
                    {
                        cifc.WriteIsolator(svc.Valve as Isolator, svc.State == ValveStates.On);
                    }
                    else if (svc.Valve is IFCInterface.PinActuator)
                    {
                        cifc.MovePin(svc.Valve as PinActuator, svc.State == ValveStates.On);
                    }


                    // HasError is cleared after any non-throwing pass, including one where the
                    // Valve matched none of the three types and nothing was written.
                    svc.HasError = false;
                }
                catch (Exception)
                {
                    // Failures are flagged on the control itself rather than queued as
                    // ManualControlError, so a failed toggle does not raise the error screen.
                    svc.HasError = true;
                }
            }
        }

        #region Temperature stuff

        /// <summary>
        /// Mirrors pc_SetPressure: the control is passed under the context key
        /// "SingleTemperatureControl", and the edit is handled when EditManualTemperature is
        /// processed.
        /// </summary>
        void tc_SetTemperature(object sender, EventArgs e)
        {
            SingleTemperatureControl stc = sender as SingleTemperatureControl;
            context["SingleTemperatureControl"] = stc;
            context.GUI.AppendEvent(GUIEvents.EditManualTemperature);

            // Entry handle in manual control GUI
        }

        void tc_ReadTemperature(object sender, EventArgs e)
        {
            SingleTemperatureControl stc = sender as SingleTemperatureControl;

            if (cifc != null)
            {
                try
                {
                    // Same 3-decimal half-to-even rounding as for pressure, written to the
                    // control's Temprature property.
                    stc.Temprature = Decimal.Round(cifc.ReadTemperatureSensor(stc.Sensor), 3);
                }
                catch (Exception ex)
                {
                    // As with pressure, a failed read leaves the old value shown and reports
                    // through the context and ManualControlError.
                    context.LastErrorTitle = String.Format("Unable to read temperature {0}", stc.TemperatureName);
                    context.LastError = "Details of error:\n" + ex.ToString();
                    context.LastException = ex;

                    context.Executor.QueueEvent(GUIEvents.ManualControlError);
                }
            }
        }

        #endregion
        /// <summary>
        /// Assigns fixed pixel positions from each control's list index.
        /// </summary>
        void UpdateLayouts()
        {
            panelValves.SuspendLayout();

            // Layout from top left to bottom, then right top to bottom
            for (int i = 0; i < valveControls.Count; i++)
            {
                SingleValveControl svc = valveControls[i];

                // The first ten valve controls go in a column at x=12 and later ones at x=322,
                // with rows 35 px apart. For example, i=13 gives x=322 and y=20+3×35=125.
                svc.Location = new Point(i < 10 ? 12 : 322, 20 + (i % 10) * 35);
            }

            panelValves.ResumeLayout();

            panelPressures.SuspendLayout();

            for (int i = 0; i < pressureControls.Count; i++)
            {
                SinglePressureControl spc = pressureControls[i];

                // A single column, 55 px per row: i=0 at y=10 and i=3 at y=175.
                spc.Location = new Point(0, 10 + (i) * 55);
            }

            panelPressures.ResumeLayout();


            // The same heater test as elsewhere. Without it temperatureControls stays empty, so
            // skipping the block changes no positions.
            if (context.HardwareConfiguration.Heater != null && context.HardwareConfiguration.Heater.TemperatureSensors != null)
            {
                panelTemperature.SuspendLayout();
                // going from top to bottom
                for (int i = 0; i < temperatureControls.Count; i++)
                {
                    SingleTemperatureControl stc = temperatureControls[i];
                    stc.Location = new Point(0, 10 + (i) * 55);
                }
                panelTemperature.ResumeLayout();
            }
        }

        /// <summary>
        /// Runs only from the UPDATE button, so the tray labels show "Undefined" from the designer
        /// until the first update and are never refreshed automatically.
        /// </summary>
        void RefreshSensorStatus()
        {
            if (cifc != null)
            {
                try
                {
                    // Check Z state
                    bool zExtended = cifc.ReadPosition(cifc.zPiston.ExtendedSensor);
                    bool zRetracted = cifc.ReadPosition(cifc.zPiston.RetractedSensor);

                    // Z counts as Up only when the extended sensor reads true and the retracted
                    // sensor false; Down needs the reverse. If both or neither report, the label
                    // shows Undefined.
                    if (zExtended && !zRetracted)
                    {
                        trayZPositionLabel.Text = "Up";
                    }
                    else if (zRetracted && !zExtended)
                    {
                        trayZPositionLabel.Text = "Down";
                    }
                    else
                    {
                        trayZPositionLabel.Text = "Undefined";
                    }

                    // Check tray state
                    bool trayExtended = cifc.ReadPosition(cifc.trayPiston.ExtendedSensor);
                    bool trayRetracted = cifc.ReadPosition(cifc.trayPiston.RetractedSensor);

                    // The same two-sensor rule for the tray: extended alone is Out, retracted
                    // alone is In, anything else is Undefined.
                    if (trayExtended && !trayRetracted)
                    {
                        trayPositionLabel.Text = "Out";
                    }
                    else if (trayRetracted && !trayExtended)
                    {
                        trayPositionLabel.Text = "In";
                    }
                    else
                    {
                        trayPositionLabel.Text = "Undefined";
                    }

                    // Chek adaptor plate
                    bool adaptorPlate = cifc.ReadPosition(cifc.interfacePlatePresenceSensor);

                    if (adaptorPlate)
                    {
                        adaptorPlateLabel.Text = "Present";
                    }
                    else
                    {
                        adaptorPlateLabel.Text = "Not present";
                    }

                    // Check chip
                    adaptorPlate = cifc.ReadPosition(cifc.chipPresenceSensor);

                    // adaptorPlate is reused here to hold the chip-presence reading, and next the
                    // orientation reading.
                    if (adaptorPlate)
                    {
                        plateLabel.Text = "Present";
                    }
                    else
                    {
                        plateLabel.Text = "Not present";
                    }

                    // Chek orientation
                    adaptorPlate = cifc.ReadPosition(cifc.chipOrientationSensor);

                    // The orientation sensor reads inverted: false is shown as Correct and true as
                    // Incorrect.
                    if (!adaptorPlate)
                    {
                        orientationLabel.Text = "Correct";
                    }
                    else
                    {
                        orientationLabel.Text = "Incorrect";
                    }
                }
                catch (Exception ex)
                {
                    // A throw partway through leaves the labels updated before it with new text
                    // and those after it with their previous text.
                    context.LastErrorTitle = "Unable to read sensor states";
                    context.LastError = "Details of error:\n" + ex.ToString();
                    context.LastException = ex;

                    context.Executor.QueueEvent(GUIEvents.ManualControlError);
                }
            }
        }

        /// <summary>
        /// Extends the tray piston (true) to push the tray out. Throwing inside the try sends a
        /// failed interlock through the same catch as a hardware error, so its message reaches the
        /// GUI as LastError.
        /// </summary>
        private void fluidButtonEject_Click(object sender, EventArgs e)
        {
            if (cifc != null)
            {
                try
                {
                    // can only do this when Z is down, pins are up etc.
                    foreach (PinActuator actuator in context.HardwareConfiguration.AllPins)
                    {
                        if (!cifc.ReadPosition(actuator.UpSensor))
                        {
                            throw new Exception("All pins are not up");
                        }
                    }

                    // z should be down
                    if (!cifc.ReadPosition(cifc.zPiston.RetractedSensor))
                    {
                        throw new Exception("Cannot eject tray when z piston is not down");
                    }

                    // Eject
                    cifc.MovePiston(cifc.trayPiston, true);
                }
                catch (Exception ex)
                {
                    context.LastErrorTitle = "Unable to eject tray";
                    context.LastError = "Details of error:\n" + ex.ToString();
                    context.LastException = ex;

                    context.Executor.QueueEvent(GUIEvents.ManualControlError);
                }
            }
        }

        /// <summary>
        /// Handler of the CLOSE TRAY button: retracts the tray piston (false) under the same
        /// interlocks as eject, with every pin up and Z down.
        /// </summary>
        private void fluidButton1_Click(object sender, EventArgs e)
        {
            if (cifc != null)
            {
                try
                {
                    // can only do this when Z is down, pins are up etc.
                    foreach (PinActuator actuator in context.HardwareConfiguration.AllPins)
                    {
                        if (!cifc.ReadPosition(actuator.UpSensor))
                        {
                            throw new Exception("All pins are not up");
                        }
                    }

                    // z should be down
                    if (!cifc.ReadPosition(cifc.zPiston.RetractedSensor))
                    {
                        throw new Exception("Cannot close tray when z piston is not down");
                    }

                    // Retract
                    cifc.MovePiston(cifc.trayPiston, false);
                }
                catch (Exception ex)
                {
                    context.LastErrorTitle = "Unable to close tray";
                    context.LastError = "Details of error:\n" + ex.ToString();
                    context.LastException = ex;

                    context.Executor.QueueEvent(GUIEvents.ManualControlError);
                }
            }
        }

        /// <summary>
        /// Handler of the LOWER TRAY button. Lowering Z (false) runs without any sensor check.
        /// </summary>
        private void fluidButton2_Click(object sender, EventArgs e)
        {
            if (cifc != null)
            {
                try
                {
                    // can always do this
                    cifc.MovePiston(cifc.zPiston, false);
                }
                catch (Exception ex)
                {
                    context.LastErrorTitle = "Unable to lower tray";
                    context.LastError = "Details of error:\n" + ex.ToString();
                    context.LastException = ex;

                    context.Executor.QueueEvent(GUIEvents.ManualControlError);
                }
            }
        }

        /// <summary>
        /// Handler of the RAISE TRAY button. Raising is refused only when the tray reads retracted
        /// and no chip is detected. Tray in with a chip present raises; tray in with no chip is
        /// refused; tray not reading retracted raises whatever the chip sensor says.
        /// </summary>
        private void fluidButton4_Click(object sender, EventArgs e)
        {
            if (cifc != null)
            {
                try
                {
                    // if tray is not in and there is no chip, never allow raising
                    if (cifc.ReadPosition(cifc.trayPiston.RetractedSensor) && !cifc.ReadPosition(cifc.chipPresenceSensor))
                    {
                        throw new Exception("Cannot raise tray when tray is retracted and there is no chip on the tray");
                    }

                    // Raise
                    cifc.MovePiston(cifc.zPiston, true);
                }
                catch (Exception ex)
                {
                    context.LastErrorTitle = "Unable to raise tray";
                    context.LastError = "Details of error:\n" + ex.ToString();
                    context.LastException = ex;

                    context.Executor.QueueEvent(GUIEvents.ManualControlError);
                }
            }
        }

        /// <summary>
        /// A manual refresh of the tray panel labels; nothing else calls RefreshSensorStatus.
        /// </summary>
        private void fluidButtonUpdateSensors_Click(object sender, EventArgs e)
        {
            RefreshSensorStatus();
        }

        /// <summary>
        /// Puts the instrument back into a closed, resting state, then queues ExitManualControl. It
        /// sets each regulator to 0, closes every valve and isolator, lowers every pin and sets the
        /// heater to 0. After that it lowers Z and then retracts the tray. If any step throws, the
        /// remaining steps are skipped and the exit event is not queued. The user is then told to
        /// reboot. In simulation (no controller) there is no hardware to close down: the exit event
        /// is queued at once.
        /// </summary>
        private void fluidButtonExitManualMode_Click(object sender, EventArgs e)
        {
            if (cifc == null)
            {
                context.Executor.QueueEvent(GUIEvents.ExitManualControl);
                return;
            }

            // Close down everything
            try
            {
                // Mirrors the walk in ShowScreen, including the case-insensitive skip of the
                // regulator named "Compression" and the stop after two isolator levels, so every
                // control the screen created is driven to off or down.
                foreach (PressureRegulator regulator in context.HardwareConfiguration.MainTank.Regulators)
                {
                    if (String.Compare(regulator.Name, "Compression", true) != 0)
                    {
                        // close regulator
                        cifc.WriteRegulator(regulator, 0);

                        // go through all valves
                        foreach (Valve valve in regulator.Valves)
                        {
                            // Close valve
                            cifc.WriteValve(valve, false);

                            // Check pin?
                            if (valve.Actuator != null)
                            {
                                // Close it
                                cifc.MovePin(valve.Actuator, false);
                            }
                        }

                        // Now start going through all isolators
                        foreach (Isolator isolator in regulator.Isolators)
                        {
                            // Close isolator
                            cifc.WriteIsolator(isolator, false);

                            // go through all valves and pins
                            foreach (Valve valve in isolator.Valves)
                            {
                                // Close valve
                                cifc.WriteValve(valve, false);

                                // Check pin?
                                if (valve.Actuator != null)
                                {
                                    // Close it
                                    cifc.MovePin(valve.Actuator, false);
                                }
                            }

                            // Continue into the next isolator layer
                            foreach (Isolator isolator2 in isolator.Isolators)
                            {
                                // Close isolator
                                cifc.WriteIsolator(isolator2, false);

                                // go through all valves and pins
                                foreach (Valve valve in isolator2.Valves)
                                {
                                    // Close valve
                                    cifc.WriteValve(valve, false);

                                    // Check pin?
                                    if (valve.Actuator != null)
                                    {
                                        // Close it
                                        cifc.MovePin(valve.Actuator, false);
                                    }
                                }

                                // But not any further!
                            }
                        }
                    }
                }

                // Set safe heater temperature
                if (context.HardwareConfiguration.Heater != null)
                {
                    // The heater setpoint is zeroed whenever a heater exists, even if it has no
                    // temperature sensors and so had no tab.
                    cifc.SetHeaterTemperature(0.0m);
                }

                // First Z
                System.Threading.Thread.Sleep(2000);
                // The 2000 ms wait runs before Z is lowered, and Z is lowered before the tray is
                // retracted. The sleeps in this method block the click handler for 3 s in total.
                cifc.MovePiston(cifc.zPiston, false);

                // Reset internal knowledge of what is in the instrument
                cifc.forceIsPlateIn = false;

                System.Threading.Thread.Sleep(500);

                cifc.MovePiston(cifc.trayPiston, false);


                System.Threading.Thread.Sleep(500);

                // Queued only after every step above succeeded; any exception jumps to the catch
                // without queuing it.
                context.Executor.QueueEvent(GUIEvents.ExitManualControl);
            }
            catch (Exception ex)
            {
                context.LastErrorTitle = "Unable to exit manual mode";
                // Unlike the other handlers, the stored message is a fixed reboot instruction, and
                // the exception is kept only in LastException.
                context.LastError = "The instrument could not be set back in regular mode - please reboot instrument";
                context.LastException = ex;

                context.Executor.QueueEvent(GUIEvents.ManualControlError);
            }
        }

        /// <summary>
        /// Disposes the designer component container when present, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 1920 × 480 control with a 70-px tab selector on top and three
        /// 404-px-high panels at y=76, placed at x=0, 640 and 1283. The button Text values tie
        /// fluidButton1, fluidButton4 and fluidButton2 to CLOSE, RAISE and LOWER TRAY, and their
        /// click handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelPressureSystem = new System.Windows.Forms.Panel();
            this.panelPressures = new System.Windows.Forms.Panel();
            this.panelValves = new System.Windows.Forms.Panel();
            this.tabSelector = new MobileUI.FluidTabSelector();
            this.panelTray = new System.Windows.Forms.Panel();
            this.orientationLabel = new MobileUI.FluidLabel();
            this.plateLabel = new MobileUI.FluidLabel();
            this.adaptorPlateLabel = new MobileUI.FluidLabel();
            this.trayPositionLabel = new MobileUI.FluidLabel();
            this.trayZPositionLabel = new MobileUI.FluidLabel();
            this.fluidLabel3 = new MobileUI.FluidLabel();
            this.fluidLabel2 = new MobileUI.FluidLabel();
            this.fluidLabel1 = new MobileUI.FluidLabel();
            this.fluidLabel4 = new MobileUI.FluidLabel();
            this.platePresentSensorName = new MobileUI.FluidLabel();
            this.fluidButton1 = new MobileUI.FluidButton();
            this.fluidButtonExitManualMode = new MobileUI.FluidButton();
            this.fluidButtonUpdateSensors = new MobileUI.FluidButton();
            this.fluidButton4 = new MobileUI.FluidButton();
            this.fluidButton2 = new MobileUI.FluidButton();
            this.fluidButtonEject = new MobileUI.FluidButton();
            this.panelTemperature = new System.Windows.Forms.Panel();
            this.panelPressureSystem.SuspendLayout();
            this.panelTray.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelPressureSystem
            // 
            this.panelPressureSystem.BackColor = System.Drawing.Color.White;
            this.panelPressureSystem.Controls.Add(this.panelPressures);
            this.panelPressureSystem.Controls.Add(this.panelValves);
            this.panelPressureSystem.Location = new System.Drawing.Point(0, 76);
            this.panelPressureSystem.Name = "panelPressureSystem";
            this.panelPressureSystem.Size = new System.Drawing.Size(640, 404);
            // 
            // panelPressures
            // 
            this.panelPressures.BackColor = System.Drawing.Color.White;
            this.panelPressures.Location = new System.Drawing.Point(3, 0);
            this.panelPressures.Name = "panelPressures";
            this.panelPressures.Size = new System.Drawing.Size(634, 200);
            // 
            // panelValves
            // 
            this.panelValves.BackColor = System.Drawing.Color.White;
            this.panelValves.Location = new System.Drawing.Point(3, 206);
            this.panelValves.Name = "panelValves";
            this.panelValves.Size = new System.Drawing.Size(634, 171);
            // 
            // tabSelector
            // 
            this.tabSelector.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.tabSelector.Location = new System.Drawing.Point(0, 0);
            this.tabSelector.Name = "tabSelector";
            this.tabSelector.Size = new System.Drawing.Size(640, 70);
            this.tabSelector.TabIndex = 8;
            this.tabSelector.TabShift = 10;
            this.tabSelector.Text = "fluidTabSelector2";
            // 
            // panelTray
            // 
            this.panelTray.BackColor = System.Drawing.Color.White;
            this.panelTray.Controls.Add(this.orientationLabel);
            this.panelTray.Controls.Add(this.plateLabel);
            this.panelTray.Controls.Add(this.adaptorPlateLabel);
            this.panelTray.Controls.Add(this.trayPositionLabel);
            this.panelTray.Controls.Add(this.trayZPositionLabel);
            this.panelTray.Controls.Add(this.fluidLabel3);
            this.panelTray.Controls.Add(this.fluidLabel2);
            this.panelTray.Controls.Add(this.fluidLabel1);
            this.panelTray.Controls.Add(this.fluidLabel4);
            this.panelTray.Controls.Add(this.platePresentSensorName);
            this.panelTray.Controls.Add(this.fluidButton1);
            this.panelTray.Controls.Add(this.fluidButtonExitManualMode);
            this.panelTray.Controls.Add(this.fluidButtonUpdateSensors);
            this.panelTray.Controls.Add(this.fluidButton4);
            this.panelTray.Controls.Add(this.fluidButton2);
            this.panelTray.Controls.Add(this.fluidButtonEject);
            this.panelTray.Location = new System.Drawing.Point(640, 76);
            this.panelTray.Name = "panelTray";
            this.panelTray.Size = new System.Drawing.Size(640, 404);
            // 
            // orientationLabel
            // 
            this.orientationLabel.BackColor = System.Drawing.Color.White;
            this.orientationLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.orientationLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.orientationLabel.IsError = false;
            this.orientationLabel.Location = new System.Drawing.Point(147, 221);
            this.orientationLabel.Name = "orientationLabel";
            this.orientationLabel.Size = new System.Drawing.Size(148, 30);
            this.orientationLabel.TabIndex = 6;
            this.orientationLabel.Text = "Undefined";
            this.orientationLabel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // plateLabel
            // 
            this.plateLabel.BackColor = System.Drawing.Color.White;
            this.plateLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.plateLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.plateLabel.IsError = false;
            this.plateLabel.Location = new System.Drawing.Point(147, 257);
            this.plateLabel.Name = "plateLabel";
            this.plateLabel.Size = new System.Drawing.Size(118, 30);
            this.plateLabel.TabIndex = 6;
            this.plateLabel.Text = "Undefined";
            this.plateLabel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // adaptorPlateLabel
            // 
            this.adaptorPlateLabel.BackColor = System.Drawing.Color.White;
            this.adaptorPlateLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.adaptorPlateLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.adaptorPlateLabel.IsError = false;
            this.adaptorPlateLabel.Location = new System.Drawing.Point(147, 293);
            this.adaptorPlateLabel.Name = "adaptorPlateLabel";
            this.adaptorPlateLabel.Size = new System.Drawing.Size(188, 30);
            this.adaptorPlateLabel.TabIndex = 6;
            this.adaptorPlateLabel.Text = "Undefined";
            this.adaptorPlateLabel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // trayPositionLabel
            // 
            this.trayPositionLabel.BackColor = System.Drawing.Color.White;
            this.trayPositionLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.trayPositionLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.trayPositionLabel.IsError = false;
            this.trayPositionLabel.Location = new System.Drawing.Point(147, 329);
            this.trayPositionLabel.Name = "trayPositionLabel";
            this.trayPositionLabel.Size = new System.Drawing.Size(188, 30);
            this.trayPositionLabel.TabIndex = 6;
            this.trayPositionLabel.Text = "Undefined";
            this.trayPositionLabel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // trayZPositionLabel
            // 
            this.trayZPositionLabel.BackColor = System.Drawing.Color.White;
            this.trayZPositionLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.trayZPositionLabel.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.trayZPositionLabel.IsError = false;
            this.trayZPositionLabel.Location = new System.Drawing.Point(147, 365);
            this.trayZPositionLabel.Name = "trayZPositionLabel";
            this.trayZPositionLabel.Size = new System.Drawing.Size(188, 30);
            this.trayZPositionLabel.TabIndex = 6;
            this.trayZPositionLabel.Text = "Undefined";
            this.trayZPositionLabel.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel3
            // 
            this.fluidLabel3.BackColor = System.Drawing.Color.White;
            this.fluidLabel3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel3.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel3.IsError = false;
            this.fluidLabel3.Location = new System.Drawing.Point(6, 365);
            this.fluidLabel3.Name = "fluidLabel3";
            this.fluidLabel3.Size = new System.Drawing.Size(135, 30);
            this.fluidLabel3.TabIndex = 6;
            this.fluidLabel3.Text = "Tray Z Position:";
            this.fluidLabel3.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel2
            // 
            this.fluidLabel2.BackColor = System.Drawing.Color.White;
            this.fluidLabel2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel2.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel2.IsError = false;
            this.fluidLabel2.Location = new System.Drawing.Point(6, 329);
            this.fluidLabel2.Name = "fluidLabel2";
            this.fluidLabel2.Size = new System.Drawing.Size(135, 30);
            this.fluidLabel2.TabIndex = 6;
            this.fluidLabel2.Text = "Tray Position:";
            this.fluidLabel2.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel1
            // 
            this.fluidLabel1.BackColor = System.Drawing.Color.White;
            this.fluidLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel1.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel1.IsError = false;
            this.fluidLabel1.Location = new System.Drawing.Point(6, 293);
            this.fluidLabel1.Name = "fluidLabel1";
            this.fluidLabel1.Size = new System.Drawing.Size(135, 30);
            this.fluidLabel1.TabIndex = 6;
            this.fluidLabel1.Text = "Adaptor Plate:";
            this.fluidLabel1.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidLabel4
            // 
            this.fluidLabel4.BackColor = System.Drawing.Color.White;
            this.fluidLabel4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.fluidLabel4.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.fluidLabel4.IsError = false;
            this.fluidLabel4.Location = new System.Drawing.Point(6, 221);
            this.fluidLabel4.Name = "fluidLabel4";
            this.fluidLabel4.Size = new System.Drawing.Size(135, 30);
            this.fluidLabel4.TabIndex = 6;
            this.fluidLabel4.Text = "Orientation:";
            this.fluidLabel4.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // platePresentSensorName
            // 
            this.platePresentSensorName.BackColor = System.Drawing.Color.White;
            this.platePresentSensorName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
            this.platePresentSensorName.HorizontalAlignment = System.Drawing.StringAlignment.Near;
            this.platePresentSensorName.IsError = false;
            this.platePresentSensorName.Location = new System.Drawing.Point(6, 257);
            this.platePresentSensorName.Name = "platePresentSensorName";
            this.platePresentSensorName.Size = new System.Drawing.Size(135, 30);
            this.platePresentSensorName.TabIndex = 6;
            this.platePresentSensorName.Text = "Chip:";
            this.platePresentSensorName.VerticalAlignment = System.Drawing.StringAlignment.Center;
            // 
            // fluidButton1
            // 
            this.fluidButton1.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButton1.Location = new System.Drawing.Point(342, 10);
            this.fluidButton1.Name = "fluidButton1";
            this.fluidButton1.Size = new System.Drawing.Size(256, 87);
            this.fluidButton1.TabIndex = 5;
            this.fluidButton1.Text = "CLOSE TRAY";
            this.fluidButton1.Click += new System.EventHandler(this.fluidButton1_Click);
            // 
            // fluidButtonExitManualMode
            // 
            this.fluidButtonExitManualMode.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.fluidButtonExitManualMode.Location = new System.Drawing.Point(342, 308);
            this.fluidButtonExitManualMode.Name = "fluidButtonExitManualMode";
            this.fluidButtonExitManualMode.Size = new System.Drawing.Size(295, 87);
            this.fluidButtonExitManualMode.TabIndex = 5;
            this.fluidButtonExitManualMode.Text = "EXIT MANUAL MODE";
            this.fluidButtonExitManualMode.Click += new System.EventHandler(this.fluidButtonExitManualMode_Click);
            // 
            // fluidButtonUpdateSensors
            // 
            this.fluidButtonUpdateSensors.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonUpdateSensors.Location = new System.Drawing.Point(342, 206);
            this.fluidButtonUpdateSensors.Name = "fluidButtonUpdateSensors";
            this.fluidButtonUpdateSensors.Size = new System.Drawing.Size(256, 87);
            this.fluidButtonUpdateSensors.TabIndex = 5;
            this.fluidButtonUpdateSensors.Text = "UPDATE";
            this.fluidButtonUpdateSensors.Click += new System.EventHandler(this.fluidButtonUpdateSensors_Click);
            // 
            // fluidButton4
            // 
            this.fluidButton4.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButton4.Location = new System.Drawing.Point(342, 103);
            this.fluidButton4.Name = "fluidButton4";
            this.fluidButton4.Size = new System.Drawing.Size(256, 87);
            this.fluidButton4.TabIndex = 5;
            this.fluidButton4.Text = "RAISE TRAY";
            this.fluidButton4.Click += new System.EventHandler(this.fluidButton4_Click);
            // 
            // fluidButton2
            // 
            this.fluidButton2.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButton2.Location = new System.Drawing.Point(37, 103);
            this.fluidButton2.Name = "fluidButton2";
            this.fluidButton2.Size = new System.Drawing.Size(256, 87);
            this.fluidButton2.TabIndex = 5;
            this.fluidButton2.Text = "LOWER TRAY";
            this.fluidButton2.Click += new System.EventHandler(this.fluidButton2_Click);
            // 
            // fluidButtonEject
            // 
            this.fluidButtonEject.Font = new System.Drawing.Font("Arial", 22F, System.Drawing.FontStyle.Bold);
            this.fluidButtonEject.Location = new System.Drawing.Point(37, 10);
            this.fluidButtonEject.Name = "fluidButtonEject";
            this.fluidButtonEject.Size = new System.Drawing.Size(256, 87);
            this.fluidButtonEject.TabIndex = 5;
            this.fluidButtonEject.Text = "EJECT TRAY";
            this.fluidButtonEject.Click += new System.EventHandler(this.fluidButtonEject_Click);
            // 
            // panelTemperature
            // 
            this.panelTemperature.BackColor = System.Drawing.Color.White;
            this.panelTemperature.Location = new System.Drawing.Point(1283, 76);
            this.panelTemperature.Name = "panelTemperature";
            this.panelTemperature.Size = new System.Drawing.Size(634, 404);
            // 
            // ManualControlScreen
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panelTemperature);
            this.Controls.Add(this.panelTray);
            this.Controls.Add(this.tabSelector);
            this.Controls.Add(this.panelPressureSystem);
            this.Name = "ManualControlScreen";
            this.Size = new System.Drawing.Size(1920, 480);
            this.panelPressureSystem.ResumeLayout(false);
            this.panelTray.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
