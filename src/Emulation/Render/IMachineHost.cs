/*
 * Declares the hosting contract for emulated machines: host flags and states, device and event
 * kinds, event delegates, and IMachineHost. Its three CreateMachine overloads build an
 * NesMachineHost from defaults, from a configuration profile, or from a profile plus a Windows
 * Forms control and host flags. The created machines are listed through HostedDevices.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Windows.Forms;

using Drarevan.Emulation.Render.Input;

using Drarevan.Emulation.Config;

namespace Drarevan.Emulation.Render
{
	#region Host Control Flags
	
	public enum MachineHostFlags : int
	{
		Default = 0,
		AlwaysOn = 1
	}
	
	#endregion

	public delegate void MachineFpsEventHandler(double renderTime);

	public delegate void NesHostEvent(object src, NesMachineEventArgs args);

	#region Host Control State

	[Flags]
	public enum MachineHostState : byte
	{
		Unknown = 0,
		NeverStarted = 0x01,
		Off = 0x02,
		On = 0x03,
		Paused = 0x04,
		/// <summary>
		/// PendingFlag occupies the top bit, apart from the low values used for states.
		/// </summary>
		PendingFlag = 0x80
	}

	#endregion

	#region Host Control Type

	public enum RenderDeviceType : int
	{
		Unknown,
		Video		= 0x1,
		Audio		= 0x2,
		Input		= 0x4,
		Debug		= 0x8,
		Network		= 0x10
	}

	public enum MachineHostEventType : int
	{
		SurfaceChanged,
		Active,
		InActive,
		Shutdown
	}

	#endregion

	public interface IMachineHost
	{
		NesMachineHost CreateMachine();
		NesMachineHost CreateMachine(NesConfigurationProfile settings);
		NesMachineHost CreateMachine(NesConfigurationProfile settings, Control hostControl, MachineHostFlags hostFlags);

		IList<NesMachineHost> HostedDevices { get; }
	}
}
