/*
 * ProfileBegin copies the section name into unmanaged ANSI memory and frees it straight away;
 * ProfileEnd has no body.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraTo;

public class MiplProfiler
{
	public unsafe static void ProfileBegin(string section)
	{
		Marshal.FreeHGlobal((IntPtr)(void*)Marshal.StringToHGlobalAnsi(section));
	}

	public static void ProfileEnd()
	{
	}
}
