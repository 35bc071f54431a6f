/*
 * Calls MiplProfiler.ProfileBegin on construction; disposing runs EndScope, which has no body, and
 * suppresses finalization.
 */
using System;

namespace CyraTo;

public class MiplScopeProfiler : IDisposable
{
	public MiplScopeProfiler(string section)
	{
		MiplProfiler.ProfileBegin(section);
	}

	private void EndScope()
	{
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			EndScope();
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}
