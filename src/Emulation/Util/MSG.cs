/*
 * Sequential-layout message record, so fields keep declaration order when marshalled to native
 * code.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;


namespace Drarevan.Emulation.Util
{
	[StructLayout(LayoutKind.Sequential)]
	public struct MSG
	{
		public IntPtr	hWnd;
		public Int32	msg;
		public IntPtr	wParam;
		public IntPtr	lParam;
		public UInt32	time;
		public Point	p;
	}
}
