using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace XPlaneConnector
{
	public static partial class XPInterface
	{
		/// <summary>
		/// Seconds since the last value arrived from the simulator, or -1 while nothing has arrived
		/// yet. Example: a last value at 12:00:00 read at 12:00:07 gives 7. The cast truncates, so
		/// 7.9 seconds reads as 7.
		/// </summary>
		public static int elapsedTime
		{ get
            {
				if (lastDataReceived == DateTime.MinValue)
					return -1;
                else
					return (int)(DateTime.Now - lastDataReceived).TotalSeconds;
			}
		}
		/// <summary>
		/// Start and end of the current airborne stretch. InitFlight sets both to DateTime.MinValue
		/// to mean "not set".
		/// </summary>
		private static DateTime onAirFrom; 
		private static DateTime onAirTo;
		/// <summary>
		/// Non-null only between Start and Stop. Stop disposes it and sets it back to null, so a
		/// second Stop skips the task shutdown.
		/// </summary>
		private static CancellationTokenSource ts { get; set; }

		private static Task interfaceTask { get; set; }

		/// <summary>
		/// Reads 0 when apSwitches has not been created yet, so callers need no null check.
		/// </summary>
		public static int apSwitchesCount { get { return apSwitches == null ? 0 : apSwitches.Count; } }



		/// <summary>
		/// Order matters here: the connector must run before Watch sends its subscriptions, and the
		/// heartbeat task starts last. forceLinux is kept so ReStart can start its new connector
		/// the same way.
		/// </summary>
		public static void Start(bool forceLinux=false)
		{
			_forceLinux = forceLinux;
			connector.Start(_forceLinux);
			Watch();
			ts = new CancellationTokenSource();
			CancellationToken ct = ts.Token;

			// Heartbeat loop. Every 200 ms it writes the current tick count to aviator/running, so
			// the value keeps changing while this server is alive. LongRunning gives the loop its
			// own thread, because Thread.Sleep would otherwise block a pool thread. The token is
			// also passed to StartNew, so if cancellation comes before the task is scheduled, the
			// body never runs.
			interfaceTask = Task.Factory.StartNew(() =>
			{
				WeldeNex.SkScLogger.Log("XP Interface task started "+ct.IsCancellationRequested.ToString(), "INFO");
				// Any exception ends the loop for good. It is only logged, and nothing here
				// restarts the heartbeat.
				try
				{
					while (!ct.IsCancellationRequested)
					{
						SetAviatorDataRef("aviator/running", DateTime.Now.Ticks.ToString());
						Thread.Sleep(200);
					}
				}
				catch (Exception e)
				{
					WeldeNex.SkScLogger.LogException(e, "XP Interface task", "ERROR");
				}
				// Logs whether the loop ended by cancellation (True) or by an exception (False).
				WeldeNex.SkScLogger.Log("XP Interface task finished "+ ct.IsCancellationRequested.ToString(), "INFO");
			}, ct, TaskCreationOptions.LongRunning, TaskScheduler.Default);

		}

		#region main

		/// <summary>
		/// timeout applies only to waiting for the heartbeat task. The connector always gets its
		/// own fixed 5000 ms.
		/// </summary>
		public static void Stop(int timeout = 5000)
		{
			WeldeNex.SkScLogger.Log("XP Interface stop requested", "INFO");
			// The pad controller is stopped before the interface goes down.
			if(WeldeNex.SkScPadsCore.padControllerActive) { WeldeNex.SkScPadsCore.Stop(); }
			if (ts != null) {
				ts.Cancel();
				try
				{
					// Waits at most timeout ms for the loop to notice the cancellation. Since it
					// sleeps 200 ms per turn, it normally ends well within that.
					Task.WaitAll(new Task[] { interfaceTask }, timeout);
				}
				catch (Exception){}
				ts.Dispose();
				ts = null;
			}
			connector.Stop(5000);
			WeldeNex.SkScLogger.Log("XP Interface stopped", "INFO");
		}

		/// <summary>
		/// Replaces the connector but leaves the heartbeat task and its token as they are. The flag
		/// given to the last Start is reused.
		/// </summary>
		public static void ReStart()
        {
			WeldeNex.SkScLogger.Log("Waiting for X-Plane to connect. Interface restarted. ", "INFO");
			connector.Stop(5000);
			// The new connector always targets the simulator on the local machine, port 49000.
			connector = new XPlaneConnector("127.0.0.1", 49000);
			// Clears cached values so values from the old connection are not shown as current.
			data.Clear();
			connector.Start(_forceLinux);
			// Subscriptions are sent one second after the new connector starts.
			Thread.Sleep(1000);
			Watch();
		}

		/// <summary>
		/// Resets per-flight state. -1 and DateTime.MinValue mean "not yet known". Watch calls
		/// this, so every Start and ReStart begins a fresh flight.
		/// </summary>
		public static void InitFlight()
        {
			flightTotalTime = -1f;
			onground_any = -1;
			onAirFrom = DateTime.MinValue;
			onAirTo = DateTime.MinValue;
		}

		/// <summary>
		/// Sends the full subscription list and resets flight state. Start and ReStart both call it
		/// on a freshly started connector. The rate helpers map to connector frequencies:
		/// SubscribeHighest 5, SubscribeHigh 3, SubscribeLow 1. Fast-moving flight values use the
		/// higher rates; aircraft limits and settings use 1.
		/// </summary>
		public static void Watch()
		{
			InitFlight();
			SubscribeLow("sim/time/total_flight_time_sec");
			SubscribeLow("sim/time/framerate_period"); // duration of last frame
			SubscribeLow("sim/time/total_running_time_sec"); // total time, not pausable
			SubscribeLow("sim/network/misc/network_time_sec"); // total time with network, not pausable

			SubscribeHigh("sim/flightmodel/position/latitude");
			SubscribeHigh("sim/flightmodel/position/longitude");
			SubscribeHigh("sim/flightmodel/position/mag_psi");
			SubscribeHigh("sim/flightmodel/position/true_psi");

			SubscribeHighest("sim/cockpit2/gauges/indicators/airspeed_kts_pilot");
				// Pitch and roll use rate 10, above SubscribeHighest's 5.
				Subscribe("sim/cockpit2/gauges/indicators/pitch_AHARS_deg_pilot", 10);
				Subscribe("sim/cockpit2/gauges/indicators/roll_AHARS_deg_pilot", 10);
			SubscribeHighest("sim/flightmodel/misc/h_ind");
			SubscribeHighest("sim/cockpit2/gauges/indicators/vvi_fpm_pilot");
			SubscribeLow("sim/cockpit/misc/barometer_setting");
			SubscribeLow("sim/cockpit2/temperature/outside_air_temp_deg");
			SubscribeLow("sim/cockpit2/pressurization/indicators/pressure_diffential_psi");

			SubscribeHigh("sim/cockpit2/autopilot/flight_director_roll_deg");
			SubscribeHigh("sim/cockpit2/autopilot/flight_director_pitch_deg");

			SubscribeLow("sim/aircraft/view/acf_Vne");
			SubscribeLow("sim/aircraft/view/acf_Vno");
			SubscribeLow("sim/aircraft/view/acf_Vfe");
			SubscribeLow("sim/aircraft/view/acf_Vs");
			SubscribeLow("sim/aircraft/view/acf_Vso");

			SubscribeHigh("sim/cockpit2/controls/left_brake_ratio");
			SubscribeHigh("sim/cockpit2/controls/right_brake_ratio");
			// landing gear control
			SubscribeLow("sim/aircraft/gear/acf_gear_retract");
			// landing gear position
			SubscribeLow("sim/aircraft/parts/acf_gear_deploy[0]");
			// Indices 0 to 2 are read. Other gear entries are not subscribed.
			SubscribeLow("sim/aircraft/parts/acf_gear_deploy[1]");
			SubscribeLow("sim/aircraft/parts/acf_gear_deploy[2]");
			SubscribeLow("sim/flightmodel/position/elevation");
			SubscribeLow("sim/flightmodel/position/true_airspeed"); // TAS
			SubscribeLow("sim/cockpit2/gauges/indicators/max_mach_number_or_speed_kias");
			SubscribeLow("sim/flightmodel/position/groundspeed");
			// distance in feet from aircraft to the ground.
			SubscribeLow("sim/cockpit2/gauges/indicators/radio_altimeter_height_ft_pilot");

			SubscribeLow("sim/aircraft/engine/acf_num_engines");
			SubscribeLow("sim/aircraft/prop/acf_en_type[0]");

			SubscribeLow("sim/aircraft/controls/acf_trq_max_eng"); // For a turboprop engine, max achievable torque in Newton Meters.  Provide one value for each torque of torque output and for each propeller that may be used.
			SubscribeLow("sim/aircraft/limits/green_hi_TRQ");
			SubscribeLow("sim/aircraft/limits/yellow_hi_TRQ");
			SubscribeLow("sim/aircraft/limits/red_hi_TRQ");
			// Per-engine values are subscribed for indices 0 to 3 only, so engines beyond the
			// fourth are not read.
			SubscribeHigh("sim/flightmodel/engine/ENGN_TRQ[0]");
			SubscribeHigh("sim/flightmodel/engine/ENGN_TRQ[1]");
			SubscribeHigh("sim/flightmodel/engine/ENGN_TRQ[2]");
			SubscribeHigh("sim/flightmodel/engine/ENGN_TRQ[3]");

			SubscribeLow("sim/aircraft/limits/green_hi_N1"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		N1 is the percentage of max RPMs for a jet engine
			SubscribeLow("sim/aircraft/limits/red_hi_N1"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		N1 is the percentage of max RPMs for a jet engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_N1"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		N1 is the percentage of max RPMs for a jet engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N1_[0]"); //	float	n	ratio				N1 is the percentage of max RPMs for a jet engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N1_[1]"); //	float	n	ratio				N1 is the percentage of max RPMs for a jet engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N1_[2]"); //	float	n	ratio				N1 is the percentage of max RPMs for a jet engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N1_[3]"); //	float	n	ratio				N1 is the percentage of max RPMs for a jet engine

			SubscribeLow("sim/aircraft/limits/green_hi_N2"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		N2 is the percentage of max RPMs for a turbine engine
			SubscribeLow("sim/aircraft/limits/red_hi_N2"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		N2 is the percentage of max RPMs for a turbine engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_N2"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		N2 is the percentage of max RPMs for a turbine engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N2_[0]"); //	float	n	ratio				N2 is the percentage of max RPMs for a turbine engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N2_[1]"); //	float	n	ratio				N2 is the percentage of max RPMs for a turbine engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N2_[2]"); //	float	n	ratio				N2 is the percentage of max RPMs for a turbine engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_N2_[3]"); //	float	n	ratio				N2 is the percentage of max RPMs for a turbine engine

			SubscribeLow("sim/aircraft/limits/green_hi_EPR"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Engine Pressure Ratio -- used for jets, especially in the US
			SubscribeLow("sim/aircraft/limits/red_hi_EPR"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Engine Pressure Ratio -- used for jets, especially in the US
			SubscribeLow("sim/aircraft/limits/yellow_hi_EPR"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Engine Pressure Ratio -- used for jets, especially in the US
			SubscribeHigh("sim/flightmodel/engine/ENGN_EPR[0]"); //	float	n	ratio				Engine Pressure Ratio -- used for jets, especially in the US
			SubscribeHigh("sim/flightmodel/engine/ENGN_EPR[1]"); //	float	n	ratio				Engine Pressure Ratio -- used for jets, especially in the US
			SubscribeHigh("sim/flightmodel/engine/ENGN_EPR[2]"); //	float	n	ratio				Engine Pressure Ratio -- used for jets, especially in the US
			SubscribeHigh("sim/flightmodel/engine/ENGN_EPR[3]"); //	float	n	ratio				Engine Pressure Ratio -- used for jets, especially in the US

			SubscribeLow("sim/aircraft/engine/acf_mpmax"); //	float	y	inches	Max sea level MP		The max mp (manifold pressure) setting for this engine.  Provide one value for each engine.
			SubscribeLow("sim/aircraft/limits/green_hi_MP"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		manifold pressure limits (in inches of hg) is for this engine
			SubscribeLow("sim/aircraft/limits/red_hi_MP"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		manifold pressure limits (in inches of hg) is for this engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_MP"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		manifold pressure limits (in inches of hg) is for this engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_MPR[0]"); //	float	n	inches				Get the manifold pressures of piston engines in inches of mercury (outside air is 29.92 at sea level)
			SubscribeHigh("sim/flightmodel/engine/ENGN_MPR[1]"); //	float	n	inches				Get the manifold pressures of piston engines in inches of mercury (outside air is 29.92 at sea level)
			SubscribeHigh("sim/flightmodel/engine/ENGN_MPR[2]"); //	float	n	inches				Get the manifold pressures of piston engines in inches of mercury (outside air is 29.92 at sea level)
			SubscribeHigh("sim/flightmodel/engine/ENGN_MPR[3]"); //	float	n	inches				Get the manifold pressures of piston engines in inches of mercury (outside air is 29.92 at sea level)

			// Exhaust Gas Temperature
			SubscribeLow("sim/aircraft/engine/acf_max_EGT"); //	float	yc	enum	start green arc, end green arc, start yellow arc, end yellow arc, start red arc, end red arc		Max permitted value for EGT, for a piston engine, one value for each engine
			SubscribeLow("sim/aircraft/engine/acf_EGT_is_C"); //	int	yc	bool				Piston engine: are the EGT units C (1) or F (0) max permitted value for EGT, for a piston engine, one value for each engine
			SubscribeLow("sim/aircraft/limits/green_hi_EGT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for EGT, for each individual engine
			SubscribeLow("sim/aircraft/limits/red_hi_EGT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for EGT, for each individual engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_EGT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for EGT, for each individual engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_EGT_c[0]"); //	float	n	Celsius				The EGT (exhaust gas temp) of each engine.  For an EFIS with digital readout, this is piped here.
			SubscribeHigh("sim/flightmodel/engine/ENGN_EGT_c[1]"); //	float	n	Celsius				The EGT (exhaust gas temp) of each engine.  For an EFIS with digital readout, this is piped here.
			SubscribeHigh("sim/flightmodel/engine/ENGN_EGT_c[2]"); //	float	n	Celsius				The EGT (exhaust gas temp) of each engine.  For an EFIS with digital readout, this is piped here.
			SubscribeHigh("sim/flightmodel/engine/ENGN_EGT_c[3]"); //	float	n	Celcius

			// Cylinder Head Temperature
			SubscribeLow("sim/aircraft/engine/acf_max_CHT"); //	float	yc	enum	start green arc, end green arc, start yellow arc, end yellow arc, start red arc, end red arc		Max permitted value for temp, one value for each engine
			SubscribeLow("sim/aircraft/engine/acf_CHT_is_C"); //	int	yc	bool				Piston engine: are the CHT units C (1 or F (0)), one for each engine
			SubscribeLow("sim/aircraft/limits/green_hi_CHT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for CHT, for each individual engine
			SubscribeLow("sim/aircraft/limits/red_hi_CHT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for CHT, for each individual engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_CHT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for CHT, for each individual engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_CHT_c[0]"); //	float	n	C				Cylinder Head temperature (CHT) of each engine.  For an EFIS with digital readout, this is piped here.
			SubscribeHigh("sim/flightmodel/engine/ENGN_CHT_c[1]"); //	float	n	c				Cylinder Head temperature (CHT) of each engine.  For an EFIS with digital readout, this is piped here.
			SubscribeHigh("sim/flightmodel/engine/ENGN_CHT_c[2]"); //	float	n	C				Cylinder Head temperature (CHT) of each engine.  For an EFIS with digital readout, this is piped here.
			SubscribeHigh("sim/flightmodel/engine/ENGN_CHT_c[3]"); //	float	n	C

			// Interstage Turbine Temperature
			SubscribeLow("sim/aircraft/engine/acf_max_ITT"); //	float	yc	enum	start green arc, end green arc, start yellow arc, end yellow arc, start red arc, end red arc		ITT max value, for airfoil design		Max permitted value for inter-turbine temp, one value for each engine
			SubscribeLow("sim/aircraft/engine/acf_ITT_is_C"); //	int	yc	bool				Piston engine: are the ITT units C (1 or F (0)), one for each engine
			SubscribeLow("sim/aircraft/limits/green_hi_ITT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for ITT, for each individual engine
			SubscribeLow("sim/aircraft/limits/red_hi_ITT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for ITT, for each individual engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_ITT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		Piston engine: the limits for ITT, for each individual engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_ITT_c[0]"); //	float	n				ITT = Interstage Turbine Temperature.  Readout in celcius, one value per engine.
			SubscribeHigh("sim/flightmodel/engine/ENGN_ITT_c[1]"); //	float	n				ITT = Interstage Turbine Temperature.  Readout in celcius, one value per engine.
			SubscribeHigh("sim/flightmodel/engine/ENGN_ITT_c[2]"); //	float	n				ITT = Interstage Turbine Temperature.  Readout in celcius, one value per engine.
			SubscribeHigh("sim/flightmodel/engine/ENGN_ITT_c[3]"); //	float	n				ITT = Interstage Turbine Temperature.  Readout in celcius, one value per engine.

			// RPM
			SubscribeLow("sim/aircraft/controls/acf_RSC_mingov_prp"); //	float	yc	enum	green start, green stop, yellow start, yellow stop, red start, red stop
			SubscribeLow("sim/aircraft/controls/acf_RSC_redline_prp"); //	float	yc	enum	green start, green stop, yellow start, yellow stop, red start, red stop	
			SubscribeHigh("sim/cockpit2/engine/indicators/prop_speed_rpm[0]"); //	float	n rpm	Propeller Speed
			SubscribeHigh("sim/cockpit2/engine/indicators/prop_speed_rpm[1]"); //	float	n rpm	Propeller Speed
			SubscribeHigh("sim/cockpit2/engine/indicators/prop_speed_rpm[2]"); //	float	n rpm	Propeller Speed
			SubscribeHigh("sim/cockpit2/engine/indicators/prop_speed_rpm[3]"); //	float	n rpm	Propeller Speed

			// Oil Temp
			SubscribeLow("sim/aircraft/engine/acf_max_OILT"); //	float	yc	enum	start green arc, end green arc, start yellow arc, end yellow arc, start red arc, end red arc		Max permitted value for temp, one value for each engine
			SubscribeLow("sim/aircraft/limits/green_hi_oilT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		the limits for oil temp, for each individual engine
			SubscribeLow("sim/aircraft/limits/red_hi_oilT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		the limits for oil temp, for each individual engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_oilT"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		the limits for oil temp, for each individual engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_temp_c[0]"); //	float	n				Oil temp per engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_temp_c[1]"); //	float	n				Oil temp per engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_temp_c[2]"); //	float	n				Oil temp per engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_temp_c[3]"); //	float	n				Oil temp per engine

			// OilPressure
			SubscribeLow("sim/aircraft/engine/acf_max_OILP"); //	float	yc	enum	start green arc, end green arc, start yellow arc, end yellow arc, start red arc, end red arc		Max permitted value for oil pressure, one value for each engine
			SubscribeLow("sim/aircraft/limits/green_hi_oilP"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		the limits for oil pressure, for each individual engine
			SubscribeLow("sim/aircraft/limits/red_hi_oilP"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		the limits for oil pressure, for each individual engine
			SubscribeLow("sim/aircraft/limits/yellow_hi_oilP"); //	float	y	enum	green start, green stop, yellow start, yellow stop, red start, red stop		the limits for oil pressure, for each individual engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_press_psi[0]"); //	float	n	pounds per square inch			Oil Pressure per engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_press_psi[1]"); //	float	n	pounds per square inch			Oil Pressure per engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_press_psi[2]"); //	float	n	pounds per square inch			Oil Pressure per engine
			SubscribeHigh("sim/flightmodel/engine/ENGN_oil_press_psi[3]"); //	float	n	pounds per square inch			Oil Pressure per engine

			// navigation
			SubscribeHigh("sim/cockpit/radios/nav1_hdef_dot");
			SubscribeHigh("sim/cockpit/radios/nav1_vdef_dot");
			SubscribeHigh("sim/cockpit/radios/nav1_CDI");
			SubscribeHigh("sim/cockpit/radios/nav2_hdef_dot");
			SubscribeHigh("sim/cockpit/radios/nav2_vdef_dot");
			SubscribeHigh("sim/cockpit/radios/nav2_CDI");
			SubscribeHigh("sim/cockpit/radios/gps_hdef_dot");
			SubscribeHigh("sim/cockpit/radios/gps_vdef_dot");
			SubscribeHigh("sim/cockpit2/radios/indicators/hsi_display_horizontal_pilot");
			SubscribeHigh("sim/cockpit2/radios/indicators/hsi_display_vertical_pilot");

			SubscribeLow("sim/time/zulu_time_sec");
			SubscribeLow("sim/time/local_time_sec");
			// Strings are requested with a size of 40 at rate 1.
			SubscribeString("sim/aircraft/view/acf_ICAO", 40);
			SubscribeString("sim/aircraft/view/acf_tailnum", 40);
			SubscribeLow("sim/aircraft/view/acf_livery_index");
			SubscribeLow("sim/time/timer_elapsed_time_sec");

			SubscribeLow("sim/flightmodel/failures/onground_any");

			// Resets both aviator values to "0" on every Watch, before the heartbeat writes ticks
			// again.
			SetAviatorDataRef("aviator/toa", "0");
			SetAviatorDataRef("aviator/running", "0");

			SubscribeLow("sim/time/paused");
			SubscribeLow("sim/time/local_date_days");
			SubscribeLow("sim/graphics/view/field_of_view_deg");
			SubscribeLow("sim/time/is_in_replay");

			SubscribeLow("sim/flightmodel/position/magpsi"); // (magnetic) coarser refresh, memory points to psi
			SubscribeLow("sim/cockpit/radios/nav1_dir_degt"); // radials
			SubscribeLow("sim/cockpit/radios/nav2_dir_degt");// radials
			SubscribeLow("sim/cockpit/radios/nav_type[0]"); // 0 (nothing) or series of values for each navaid
			SubscribeLow("sim/cockpit/radios/nav_type[1]");
			SubscribeLow("sim/cockpit/radios/nav_type[2]");
			SubscribeLow("sim/cockpit/radios/nav_type[3]");
			SubscribeLow("sim/cockpit/radios/nav_type[4]");
			SubscribeLow("sim/cockpit/radios/nav_type[5]");
			SubscribeLow("sim/cockpit/radios/nav_type[6]");
			SubscribeLow("sim/cockpit2/autopilot/glideslope_status"); // has glideslope / self-centreing > 0
			SubscribeLow("sim/flightmodel/controls/dist"); //distance to approach point

			SubscribeLow("sim/cockpit2/radios/indicators/nav1_dme_distance_nm");
			SubscribeLow("sim/cockpit2/radios/indicators/nav2_dme_distance_nm");
			SubscribeLow("sim/cockpit2/radios/indicators/gps_dme_distance_nm");
			SubscribeLow("sim/cockpit/radios/nav1_dme_time_secs");
			SubscribeLow("sim/cockpit/radios/nav2_dme_time_secs");
			SubscribeLow("sim/cockpit/radios/gps_dme_time_secs");

			SubscribeLow("sim/cockpit2/radios/actuators/com1_frequency_hz_833"); // PF
			SubscribeLow("sim/cockpit2/radios/actuators/com1_standby_frequency_hz_833"); // STBY
			SubscribeLow("sim/cockpit2/radios/actuators/com2_frequency_hz_833"); // PF
			SubscribeLow("sim/cockpit2/radios/actuators/com2_standby_frequency_hz_833");

			SubscribeLow("sim/cockpit/radios/nav1_freq_hz");
			SubscribeLow("sim/cockpit/radios/nav1_stdby_freq_hz");
			SubscribeLow("sim/cockpit/radios/nav2_freq_hz");
			SubscribeLow("sim/cockpit/radios/nav2_stdby_freq_hz");
			SubscribeLow("sim/cockpit/radios/adf1_freq_hz");
			SubscribeLow("sim/cockpit/radios/adf1_stdby_freq_hz");
			SubscribeLow("sim/cockpit/radios/adf2_freq_hz");
			SubscribeLow("sim/cockpit/radios/adf2_stdby_freq_hz");
			SubscribeLow("sim/cockpit/radios/dme_freq_hz");
			SubscribeLow("sim/cockpit/radios/dme_stdby_freq_hz");

			SubscribeLow("sim/cockpit/radios/transponder_code"); // CODE
			SubscribeLow("sim/cockpit/radios/transponder_mode"); // MODE 
			SubscribeLow("sim/cockpit/radios/transponder_id"); // IDENT

			// WEIGHTS AND BALANCE
			SubscribeLow("sim/aircraft/weight/acf_m_fuel_tot"); // aircraft's internal specifications for ideal full fuel load.  Units: usually kilograms, but see dataref, weight variance_ratio, for dependence on gravity setting.
			SubscribeLow("sim/aircraft/overflow/acf_num_tanks"); // number of valid fuel tank weights		The number of tanks to use in the conglomerate fuel tank
			SubscribeLow("sim/aircraft/overflow/acf_num_tanks");
			SubscribeLow("sim/flightmodel/weight/m_fuel_total"); // The amount of fuel in kilograms across all fuel tanks
			SubscribeLow("sim/cockpit2/fuel/fuel_totalizer_sum_kg"); // Fuel Summation - This is the digital display of fuel in the totalizer display, used by some aircraft.
			// Fuel, fuel flow and tank ratio are read for indices 0 to 9.
			SubscribeLow("sim/flightmodel/weight/m_fuel[0]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[1]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[2]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[3]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[4]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[5]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[6]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[7]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[8]");
			SubscribeLow("sim/flightmodel/weight/m_fuel[9]");
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[0]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[1]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[2]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[3]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[4]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[5]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[6]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[7]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[8]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/cockpit2/engine/indicators/fuel_flow_kg_sec[9]"); // The fuel flow in KG/sec.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[0]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[1]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[2]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[3]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[4]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[5]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[6]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[7]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[8]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/overflow/acf_tank_rat[9]"); // Efficiency with which the plane can use this fuel.  For instance, this is the difference between propane and gasoline, or aviation fuel from high speed fuel used for jets.  A value of 2.0 means that each second at full power you burn twice as much of this fuel.
			SubscribeLow("sim/aircraft/weight/acf_m_empty"); // plane weight, empty
			SubscribeLow("sim/aircraft/weight/acf_m_max"); // max takeoff weight
			SubscribeLow("sim/flightmodel/weight/m_total"); // total weight
			SubscribeLow("sim/flightmodel/weight/m_fixed"); // weight minus fuel, payload weight

			// WEATHER
			SubscribeLow("sim/weather/visibility_reported_m");
			SubscribeLow("sim/weather/rain_percent");
			SubscribeLow("sim/weather/thunderstorm_percent");
			SubscribeLow("sim/weather/runway_friction"); // friction 0-dry, 1-ice
			SubscribeLow("sim/weather/runway_is_patchy"); // is patchy - not coverring entire runway
			SubscribeLow("sim/weather/use_real_weather_bool");
			SubscribeLow("sim/weather/cloud_type[0]");
			SubscribeLow("sim/weather/cloud_type[1]");
			SubscribeLow("sim/weather/cloud_type[2]");
			SubscribeLow("sim/weather/cloud_base_msl_m[0]"); // meters
			SubscribeLow("sim/weather/cloud_base_msl_m[1]"); // meters
			SubscribeLow("sim/weather/cloud_base_msl_m[2]"); // meters
			SubscribeLow("sim/weather/cloud_tops_msl_m[0]"); // meters
			SubscribeLow("sim/weather/cloud_tops_msl_m[1]"); // meters
			SubscribeLow("sim/weather/cloud_tops_msl_m[2]"); // meters
			SubscribeLow("sim/weather/wind_altitude_msl_m[0]");
			SubscribeLow("sim/weather/wind_direction_degt[0]");
			SubscribeLow("sim/weather/wind_speed_kt[0]");
			SubscribeLow("sim/weather/turbulence[0]");
			SubscribeLow("sim/weather/shear_speed_kt[0]");
			SubscribeLow("sim/weather/shear_direction_degt[0]");
			SubscribeLow("sim/weather/wind_altitude_msl_m[1]");
			SubscribeLow("sim/weather/wind_direction_degt[1]");
			SubscribeLow("sim/weather/wind_speed_kt[1]");
			SubscribeLow("sim/weather/turbulence[1]");
			SubscribeLow("sim/weather/shear_speed_kt[1]");
			SubscribeLow("sim/weather/shear_direction_degt[1]");
			SubscribeLow("sim/weather/wind_altitude_msl_m[2]");
			SubscribeLow("sim/weather/wind_direction_degt[2]");
			SubscribeLow("sim/weather/wind_speed_kt[2]");
			SubscribeLow("sim/weather/turbulence[2]");
			SubscribeLow("sim/weather/shear_speed_kt[2]");
			SubscribeLow("sim/weather/shear_direction_degt[2]");

			// head movement
			SubscribeLow("sim/graphics/view/pilots_head_x"); // shift right
			SubscribeLow("sim/graphics/view/pilots_head_y"); // shift up
			SubscribeLow("sim/graphics/view/pilots_head_z"); // shift back
			SubscribeLow("sim/graphics/view/pilots_head_psi"); // rotation that follows the plane's turn
			SubscribeLow("sim/graphics/view/pilots_head_the"); // rotation that shows up and down
			SubscribeLow("sim/graphics/view/pilots_head_phi"); // rotation that follows the plane ROLL

			SubscribeLow("sim/graphics/view/view_type"); // TYPE

			// comm
			SubscribeHigh("sim/atc/com1_active");
			SubscribeHigh("sim/atc/com2_active");

			// ELECTRICITY
			SubscribeLow("sim/aircraft/electrical/num_batteries"); // 0 - 7
			SubscribeLow("sim/aircraft/electrical/num_buses"); // 0 - 3
			SubscribeLow("sim/aircraft/electrical/num_generators");
			// Electrical arrays are read for indices 0 to 3.
			SubscribeLow("sim/cockpit2/electrical/battery_voltage_actual_volts[0]");
			SubscribeLow("sim/cockpit2/electrical/battery_voltage_actual_volts[1]");
			SubscribeLow("sim/cockpit2/electrical/battery_voltage_actual_volts[2]");
			SubscribeLow("sim/cockpit2/electrical/battery_voltage_actual_volts[3]");
			SubscribeLow("sim/cockpit2/electrical/bus_volts[0]");
			SubscribeLow("sim/cockpit2/electrical/bus_volts[1]");
			SubscribeLow("sim/cockpit2/electrical/bus_volts[2]");
			SubscribeLow("sim/cockpit2/electrical/bus_volts[3]");
			SubscribeLow("sim/cockpit2/electrical/battery_amps[0]");
			SubscribeLow("sim/cockpit2/electrical/battery_amps[1]");
			SubscribeLow("sim/cockpit2/electrical/battery_amps[2]");
			SubscribeLow("sim/cockpit2/electrical/battery_amps[3]");
			SubscribeLow("sim/cockpit2/electrical/generator_amps[0]");
			SubscribeLow("sim/cockpit2/electrical/generator_amps[1]");
			SubscribeLow("sim/cockpit2/electrical/generator_amps[2]");
			SubscribeLow("sim/cockpit2/electrical/generator_amps[3]");
			SubscribeLow("sim/cockpit2/electrical/bus_load_amps[0]");
			SubscribeLow("sim/cockpit2/electrical/bus_load_amps[1]");
			SubscribeLow("sim/cockpit2/electrical/bus_load_amps[2]");
			SubscribeLow("sim/cockpit2/electrical/bus_load_amps[3]");

			// FLAPS
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[0]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[1]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[2]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[3]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[4]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[5]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[6]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[7]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[8]");
			SubscribeLow("sim/aircraft/controls/acf_flap_dn[9]");
			SubscribeLow("sim/flightmodel2/wing/flap1_deg[0]"); // actual flap sensor feedback
			SubscribeLow("sim/flightmodel2/wing/flap1_deg[1]"); // actual flap sensor feedback
			SubscribeLow("sim/flightmodel2/wing/flap1_deg[2]"); // actual flap sensor feedback
			SubscribeLow("sim/flightmodel2/wing/flap1_deg[3]"); // actual flap sensor feedback
			SubscribeLow("sim/aircraft/controls/acf_flap_detents"); // airplane has 3 detents, 16 detents, etc

			// FMS specifics
			SubscribeLow("Aviator4FWL/FMS/Interface/EntryTot");
			SubscribeLow("Aviator4FWL/FMS/Interface/EntryCur");
			SubscribeLow("Aviator4FWL/FMS/Interface/FMSChanged");
		}
		/// <summary>
		/// freq defaults to 2 when no rate helper is used. Every subscription sends its values to
		/// dataReceived. A failure is only logged, so one bad name does not stop Watch from
		/// subscribing the rest.
		/// </summary>
		public static  void Subscribe(string dataref, int freq = 2)
		{
			try
			{
				connector.Subscribe(dataref, freq, element =>
				{
					dataReceived(element);
				});
			} catch (Exception e)
			{
				WeldeNex.SkScLogger.LogException(e, "XPInterface Subscribe", "ERROR");
			}
			return;
		}

		/// <summary>
		/// size is the string length requested, and the rate is fixed at 1. Failures are logged in
		/// the same way as in Subscribe.
		/// </summary>
		public static  void SubscribeString(string dataref, int size)
		{
			try
			{
				connector.SubscribeAsString(dataref, size, 1, element =>
				{
					dataReceived(element);
				});
			}
			catch (Exception e)
			{
				WeldeNex.SkScLogger.LogException(e, "XPInterface SubscribeString", "ERROR");
			}
			return;
		}

		public static  void SubscribeHighest(string dataref)
		{
			Subscribe(dataref, 5);
		}

		public static  void SubscribeHigh(string dataref)
		{
			Subscribe(dataref, 3);
		}

		public static  void SubscribeLow(string dataref)
		{
			Subscribe(dataref, 1);
		}

		/// <summary>
		/// Also drops the cached value so a stale reading is not shown after unsubscribing.
		/// TryRemove does nothing when the name was never cached.
		/// </summary>
		public static  void Unsubscribe(string dataref)
		{
			connector.Unsubscribe(dataref);
			DataRefElement drf;
			data.TryRemove(dataref, out drf);
		}
		#endregion main
	}
}
