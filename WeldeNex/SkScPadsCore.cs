/*
 * Connects the configured MIDI pad controllers, turns each incoming pad message into a simulator
 * dataref write, and sends lighting messages back to the pads. Start parses a JSON device list,
 * opens the matching input and output ports, fills the name-to-alias and alias-to-port maps, and
 * attaches a receive handler to each input that passes the controller number and value to
 * processEvent. The maps and padControllerActive are shared static state, so Start must run before
 * Stop, InitAllPads or the SetPad methods do any work, and padControllerRunning reads midiManager,
 * which only Start assigns.
 */
using System;
using System.Collections.Generic;
using Commons.Music.Midi;
using System.Linq;
using Newtonsoft.Json;
using XPlaneConnector;

namespace WeldeNex {

    static public class SkScPadsCore {
        static private string configData = string.Empty;

        /// <summary>
        /// Set true in Start once at least one configured input port has opened; the pad output
        /// methods do nothing while it is false.
        /// </summary>
        static public bool padControllerActive { get; set; } = false;

        static public object padControllerItems { get; set; } = null;

        /// <summary>
        /// Reports whether the system has any MIDI input at all, configured or not, and logs when
        /// it has none.
        /// </summary>
        static public bool padControllerRunning {
            get {
                var devices = midiManager.Inputs;
                if (!devices.Any()) {
                    SkScLogger.Log("SkyScoutPads midi devices not found.", "INFO");
                    return false;
                }
                return true;
            }
        }

        static IMidiAccess midiManager;
        static Dictionary<string, IMidiInput> inputDevices = new Dictionary<string, IMidiInput>();
        static Dictionary<string, IMidiOutput> outputDevices = new Dictionary<string, IMidiOutput>();
        /// <summary>
        /// Keyed by port name, valued by alias; the receive handler uses it to turn the sender's
        /// port name back into the alias.
        /// </summary>
        static Dictionary<string, string> aliasDevices = new Dictionary<string, string>();
        static dynamic deviceConfig;

        static public void Start() {

            midiManager = MidiAccessManager.Default;

            // Newtonsoft's lenient parser accepts the unquoted property names, single quotes and
            // trailing commas here. Each name must equal a system port name exactly, and each
            // alias becomes the device part of the dataref path.
            configData = "{devices: [{name: 'LPD8',\talias: 'L', }," +
                         "{name: 'MPD218',alias: 'M',}]}";

            // Untyped deserialization yields a JSON object read through dynamic, which is why name
            // and alias are cast to string before use.
            deviceConfig = JsonConvert.DeserializeObject(configData);
            var devices = midiManager.Inputs;
            if (devices.Any()) {
                foreach (var d in deviceConfig.devices) {
                    SkScLogger.Log("SkyScoutPads: device initialization: " + d.name);
                    IMidiPortDetails info = devices.FirstOrDefault(
                            i => i.Name == (string)d.name);
                    if (info != null) {
                        // Result blocks until the port is open.
                        IMidiInput md = midiManager.OpenInputAsync(info.Id).Result;
                        // Dictionary.Add throws if the same name or alias appears twice in the
                        // config, which ends the loop for the remaining devices.
                        aliasDevices.Add((string)d.name, (string)d.alias);
                        inputDevices.Add((string)d.alias, md);

                        var midiOutputs = midiManager.Outputs;
                        var outputDetails = midiOutputs.FirstOrDefault(
                                i => i.Name == (string)d.name);
                        // A device with an input but no matching output still sends pad events; it
                        // only gets no lighting.
                        if (outputDetails != null) {
                            var DeviceOut = midiManager.OpenOutputAsync(
                                    outputDetails.Id).Result;
                            outputDevices.Add((string)d.alias, DeviceOut);
                        } else {
                            SkScLogger.Log(
                                    "SkyScoutPads: midi output not found for " +
                                            d.name);
                        }
                        md.MessageReceived += (sender, e) => {
                            string cdev = aliasDevices[
                                    ((IMidiInput)sender).Details.Name];
                            var receivedMessages = string.Format(
                                    "{0} {1} {2} {3}", 
                                    ((IMidiInput)sender).Details.Name, 
                                    cdev, e.Start, e.Length);
                            /*for controller is 3 bytes buffer
                             * byte[0] = 176 + channel
                             * byte[1]: id controller, 
                             * byte[2] control value*/
                            int controller = 0;
                            int controller_id = 0;
                            // These defaults stand if a message is shorter than three bytes:
                            // controller 0, value 1.
                            int controller_v = 1;

                            var pos = 0;
                            // Only the first three bytes are kept; later bytes are appended to the
                            // unused text but otherwise ignored.
                            foreach (var b in e.Data) {
                                switch (pos){
                                    case 0:
                                        controller = b;
                                        break;
                                    case 1:
                                        controller_id = b;
                                        break;
                                    case 2:
                                        controller_v = b;
                                        break;
                                }
                                receivedMessages += " " + b.ToString();
                                pos++;
                            }
                            // The status byte is dropped, so note and control messages with the
                            // same number reach the same dataref. Example: bytes 176, 5, 64 from
                            // alias L write "64" to aviator/pads/L/5.
                            processEvent(cdev, controller_id, controller_v);
                        };
                        padControllerActive = true;
                        SkScLogger.Log("SkyScoutPads: device started: " +
                                d.alias + " / " + d.name );
                    }
                    else {
                        SkScLogger.Log("SkyScoutPads: midi device not found active in the system: " +
                                d.name);
                    }
                }
                // Runs once after all devices are tried, and only acts if at least one input
                // opened.
                InitAllPads();
            }
            else {
                SkScLogger.Log("SkyScoutPads not started, " +
                    "midi devices not found.", "INFO");
            }


        }

        /// <summary>
        /// The close calls are not awaited, and the maps stay filled after Stop.
        /// </summary>
        static public void Stop() {
            foreach (IMidiInput j in inputDevices.Values) {
                j.CloseAsync();
            }
            foreach (IMidiOutput j in outputDevices.Values) {
                j.CloseAsync();
            }
        }

        static public void processEvent(string device, int controller, int value) {
            // Builds the path as aviator/pads/alias/number and sends the value as text.
            string skAviator_dataRef = "aviator/pads/" + device + "/" + controller.ToString(); 
            XPInterface.SetAviatorDataRef(skAviator_dataRef, value.ToString());
        }

        /// <summary>
        /// For every output, sends a note-off with velocity 127 and then a control change of 0 for
        /// each number from 0 to 127, all on the first channel since i stays 0.
        /// </summary>
        static public void InitAllPads() {
            if (padControllerActive) {
                var i = 0;
                foreach (IMidiOutput j in outputDevices.Values) {
                    byte x = 0;
                    do {
                        j.Send(new byte[] { Convert.ToByte(128 + i), x, 
                            0x7f}, 0, 3, 0);
                        j.Send(new byte[] { Convert.ToByte(176 + i), x,
                            0x00}, 0, 3, 0);
                        // Stops after x reaches 128, so number 127 is sent too.
                        x++;
                    } while (x <= 127);
                }
            }
        }

        static public void SetPad(string device, byte controller, bool status) {
            if (padControllerActive) {
                if (status) {
                    SetPadOn(device, controller);
                }
                else {
                    SetPadOff(device, controller);
                }
            }
        }
        /// <summary>
        /// Sends a note-on (144) with velocity 1 and a control change (176) with value 1 on the
        /// first channel; an alias with no output is ignored.
        /// </summary>
        static public void SetPadOn(string device, byte controller) {
            if (padControllerActive) {
                /*powerCtlLaunchKey channel = 144, channel 16 = 159*/
                int channel = 0;
                if (outputDevices.ContainsKey(device)) {
                    var j = outputDevices[device];
                    j.Send(new byte[] { Convert.ToByte(144 + channel), controller, 
                    0x01 }, 0, 3, 0);
                    j.Send(new byte[] { Convert.ToByte(176 + channel), controller, 
                    0x01 }, 0, 3, 0);
                }
            }
        }

        /// <summary>
        /// Sends the same note-off and zero control change pair that InitAllPads sends for each
        /// pad, to one pad of one alias.
        /// </summary>
        static public void SetPadOff(string device, byte controller) {

            if (padControllerActive) {
                /*powerCtlLaunchKey channel = 176, channel 16 = 191*/
                int channel = 0;
                if (outputDevices.ContainsKey(device)) {
                    var j = outputDevices[device];
                    j.Send(new byte[] { Convert.ToByte(128 + channel), controller, 
                    0x7f }, 0, 3, 0);
                    j.Send(new byte[] { Convert.ToByte(176 + channel), controller, 
                    0x00 }, 0, 3, 0);
                }
            }
        }

    }
}
